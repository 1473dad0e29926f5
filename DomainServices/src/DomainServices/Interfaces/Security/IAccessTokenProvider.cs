/*
 * Declares async access to the current user's access token and its hash.
 */
namespace DomainServices.Interfaces.Security;

public interface IAccessTokenProvider
{
    Task<string> GetCurrentUserAccessToken();

    Task<string> GetCurrentUserAccessTokenHash();
}
