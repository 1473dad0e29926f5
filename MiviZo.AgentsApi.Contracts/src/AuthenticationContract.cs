namespace MiviZo.AgentsApi.Contracts;

/// <summary>
/// Credentials an agent signs in with.
/// </summary>
public class AuthenticationContract
{
    public string Login { get; set; }

    public string Password { get; set; }

    public string Site { get; set; }
}
