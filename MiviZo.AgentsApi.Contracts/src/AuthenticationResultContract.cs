namespace MiviZo.AgentsApi.Contracts;

/// <summary>
/// Reply to an agent's sign-in; the tokens are set only when IsAuthenticated is true.
/// </summary>
public class AuthenticationResultContract
{
    public bool IsAuthenticated { get; set; }

    public string? Token { get; set; }

    public string? RefreshToken { get; set; }

    public string? ErrorID { get; set; }
}
