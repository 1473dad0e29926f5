/*
 * Error report from a client app: message, URL, line, column, stack, app version and commit hash.
 */
namespace DomainServices.Contracts.Security;

public class ClientErrorContract
{
	public string Message { get; set; }
	public string URL { get; set; }
	public int Line { get; set; }
	public int Column { get; set; }
	public string Stack { get; set; }
	public string ClientAppVersion { get; set; }
	public string ClientCommitHash { get; set; }
}
