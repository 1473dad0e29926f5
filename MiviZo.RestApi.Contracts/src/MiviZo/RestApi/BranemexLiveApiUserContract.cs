namespace MiviZo.RestApi;

/// <summary>
/// Account data for the BranemexLive service, including a plain-text Password.
/// </summary>
public class BranemexLiveApiUserContract
{
    public Guid? Id { get; set; }
    public string Url { get; set; }
    public string HostName { get; set; }
    public string Username { get; set; }
    public string Password { get; set; }
}
