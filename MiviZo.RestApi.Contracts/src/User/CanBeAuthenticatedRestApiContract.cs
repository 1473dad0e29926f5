/*
 * Carries a login and a password for an authentication check.
 */
namespace MiviZo.RestApi.Contracts.User;

public class CanBeAuthenticatedRestApiContract
{
    public string Login { get; set; }
    public string Password { get; set; }
}
