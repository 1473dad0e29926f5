/*
 * Builds new UserSessionData from a security context, using a supplied access token or, through
 * DefaultIfIsNullOrEmpty, one produced by GenerateAccessToken. The isMobileSession flag is passed
 * straight to the session.
 */
using System.Diagnostics;
using Common.Enums.EntityEnums;
using Common.Extensions;
using MiviZo.Infrastructure.UserSession.Interfaces;
using MiviZo.Infrastructure.UserSession.Models;
using DomainServices.Interfaces.Security;

namespace MiviZo.Infrastructure.UserSession.Services
{
    public class CreateUserSessionDataSubservice : ICreateUserSessionDataSubservice
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IAccessTokenProvider accessTokenProvider;

        public CreateUserSessionDataSubservice(IAccessTokenProvider accessTokenProvider) => this.accessTokenProvider = accessTokenProvider;

        public async Task<UserSessionData> CreateNewSessionEntry(ISecurityContext securityContext, bool isMobileSession, string? providedAccessToken = null)
        {
            return new UserSessionData(
                await providedAccessToken.DefaultIfIsNullOrEmpty(async () => await GenerateAccessToken(securityContext)),
                securityContext,
                isMobileSession
            );
        }

        /// <summary>
        /// Hosted service executors and synchronization users get their type name as a fixed token
        /// string. Every other user type gets the current user's token from the access token
        /// provider, which is only called in that case.
        /// </summary>
        private async Task<string> GenerateAccessToken(ISecurityContext securityContext)
        {
            return securityContext.TypeOfUser switch
            {
                TypeOfUserEnum.HostedServiceExecutor => "HostedServiceExecutor",
                TypeOfUserEnum.SynchronizationUser => "SynchronizationUser",
                _ => await accessTokenProvider.GetCurrentUserAccessToken()
            };
        }
    }
}
