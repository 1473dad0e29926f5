/*
 * Reports whether a token refresh succeeded, with nullable new token and refresh token strings.
 */
namespace MiviZo.AgentsApi.Contracts;

public class RefreshAuthenticationTokenResultContract
{
    public bool Success { get; set; }

    public string? Token { get; set; }

    /// <summary>
    /// New refresh token
    /// </summary>
    public string? RefreshToken { get; set; }
}
