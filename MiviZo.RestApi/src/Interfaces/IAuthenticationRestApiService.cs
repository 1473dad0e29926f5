/*
 * Declares the login, token refresh and logout operations of the REST layer, together with a
 * pre-login check and a lookup of the resources and departments a set of credentials gives access
 * to.
 */
namespace MiviZo.RestApi.Interfaces
{
    using System.Threading.Tasks;
    using MiviZo.RestApi.Contracts.Authentication;
    using MiviZo.RestApi.Contracts.User;
    using global::Contracts.Security;
    using DomainServices.Contracts.Security;

    public interface IAuthenticationRestApiService
    {
        Task<AuthenticationResultRestApiContract> AuthenticateAsync(AuthenticationRestApiContract authenticationContract);

        /// <summary>
        /// Takes no arguments, so the session or user it acts on is not passed in by the caller.
        /// </summary>
        Task LogoutOtherSessionsAsync();

        Task<RefreshAuthenticationTokenResultRestApiContract> RefreshToken(RefreshAuthenticationTokenRestApiContact refreshAuthenticationTokenContact);

        Task<CanBeExternallyAuthenticatedResultContract> CanBeAuthenticated(CanBeAuthenticatedRestApiContract contract);

        Task Logout();

        /// <summary>
        /// Takes the same credentials contract as AuthenticateAsync, which lets a client inspect
        /// its resources and departments with the login data.
        /// </summary>
        Task<LoginResourcesAndDepartmentsWithChildrenInfoContract> GetUserResourcesAndDepartmentsInfo(AuthenticationRestApiContract authenticationContract);
    }
}
