/// <summary>
/// Username, password and account ID read from a login reply.
/// </summary>
public class ServerLoginData {
	public string userName;
	public string password;
	
	public long accountID;
}
