/*
 * Defines sign-in, ending other sessions, token refresh and an authentication check. The user
 * controller calls the authentication check.
 */
using MiviZo.AgentsApi.Contracts;

namespace MiviZo.AgentsApi.Interfaces;

public interface IAuthenticationService
{
    Task<AuthenticationResultContract> AuthenticateAsync(AuthenticationContract authenticationContract);
    Task LogoutOtherSessionsAsync();
    Task<RefreshAuthenticationTokenResultContract> RefreshToken(RefreshAuthenticationTokenContact refreshAuthenticationTokenContact);
    Task<bool> CanBeAuthenticated(CanBeAuthenticatedContract contract);
}
