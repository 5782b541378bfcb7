/// <summary>
/// IP and port read from a server choice reply.
/// </summary>
public class ServerChooseData {
	public string ipAddress;
	public int port;
}
