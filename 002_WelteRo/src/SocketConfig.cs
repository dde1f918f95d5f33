/// <summary>
/// Static socket settings: server host, main and update ports, header length, package size.
/// </summary>
public class SocketConfig {

	public static string host = "resource.gameserver.example";
	
	public const int port = 9000;
	public const int update_port = 9001;

	public const int HEAD_LEN = 8;
	public const int SOCKET_PACKAGE = 4096;
}
