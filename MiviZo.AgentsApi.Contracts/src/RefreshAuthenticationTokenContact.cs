namespace MiviZo.AgentsApi.Contracts;

/// <summary>
/// Token refresh request of an agent: the expired token together with its refresh token.
/// </summary>
public class RefreshAuthenticationTokenContact
{
    public string Token { get; set; }

    public string RefreshToken { get; set; }
}
