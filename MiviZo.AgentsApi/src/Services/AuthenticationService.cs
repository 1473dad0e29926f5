/*
 * Adapts API authentication contracts to the domain login and security services. Each method
 * builds the domain contract, awaits one service call and copies selected fields back into an API
 * result. Login and logout of other sessions go through loginService. Token refresh and the
 * external credential check go through securityService, and the credential check also takes its
 * site from siteContext. No state is kept beyond the three injected services.
 */
using MiviZo.AgentsApi.Contracts;
using MiviZo.AgentsApi.Interfaces;
using DomainModel.Security;
using DomainServices.Contracts.Security;
using DomainServices.Interfaces.Security;

namespace MiviZo.AgentsApi.Services
{
    public class AuthenticationService : IAuthenticationService
    {
        private readonly ILoginService loginService;
        private readonly ISecurityService securityService;
        private readonly ISiteContext siteContext;

        public AuthenticationService(ILoginService loginService, ISecurityService securityService, ISiteContext siteContext)
        {
            this.loginService = loginService;
            this.securityService = securityService;
            this.siteContext = siteContext;
        }

        public async Task<AuthenticationResultContract> AuthenticateAsync(AuthenticationContract authenticationContract)
        {
            // The whole incoming contract is wrapped for the login service, and only these four
            // fields of its result reach the caller.
            LoginResultContract loginResult = await loginService.LoginUser(new LoginWrapperContract(authenticationContract), true);
            return new AuthenticationResultContract
            {
                IsAuthenticated = loginResult.IsAuthenticated,
                Token = loginResult.Token,
                RefreshToken = loginResult.RefreshToken,
                ErrorID = loginResult.ErrorID
            };
        }

        public async Task LogoutOtherSessionsAsync()
        {
            await loginService.LogoutOtherSessions(false);
        }

        public async Task<RefreshAuthenticationTokenResultContract> RefreshToken(RefreshAuthenticationTokenContact refreshAuthenticationTokenContact)
        {
            // Only the two token strings are carried over, field for field, into the domain
            // refresh contract.
            RefreshTokenContract refreshTokenContract = new RefreshTokenContract
            {
                Token = refreshAuthenticationTokenContact.Token,
                RefreshToken = refreshAuthenticationTokenContact.RefreshToken
            };
            RefreshTokenResultContract refreshedToken = await securityService.RefreshToken(refreshTokenContract);
            return new RefreshAuthenticationTokenResultContract
            {
                Success = refreshedToken.Success,
                Token = refreshedToken.Token,
                RefreshToken = refreshedToken.RefreshToken
            };
        }

        /// <summary>
        /// A null contract throws ArgumentNullException before any service is called.
        /// </summary>
        public async Task<bool> CanBeAuthenticated(CanBeAuthenticatedContract contract)
        {
            if (contract == null)
            {
                throw new ArgumentNullException(nameof(contract));
            }
            // SiteId comes from siteContext, not from the caller, so the check runs against
            // whichever site that context reports.
            var result = await securityService.CanBeExternallyAuthenticated(new CanBeExternallyAuthenticatedContract { Login = contract.Login, Password = contract.Password, SiteId = siteContext.SiteId });            
            return result.CanBeAuthenticated;
        }
    }
}
