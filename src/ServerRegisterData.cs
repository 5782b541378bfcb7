/// <summary>
/// Username and password read from a register reply.
/// </summary>
public class ServerRegisterData {
	public string userName;
	public string password;
}
