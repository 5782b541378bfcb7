/// <summary>
/// Certification reply fields: connection details when authentication is needed, and queue position
/// and timings when queued.
/// </summary>
public class ServerCertificationData {
	public string username;
	public int serverID;
	public string ipAdress;
	public int port;
	
	public int queueLength;
	public int position;
	public int waitSeconds;
	public int nextRequestSeconds;
}
