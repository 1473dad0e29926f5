/*
 * Resolves the session data for a request authenticated by access token, choosing between reusing
 * a stored session, building a new one, or refusing. GetCurrentUserSessionData first checks the
 * security context against the stored session through the validation service. A failure there may
 * fall through to a database check, after which a fresh session is created and added to the shared
 * session context. Mobile users get a freshly created session that this method does not add to the
 * context. Only service, synchronization or synchronization-client contexts, or requests to
 * session-override endpoints, may create or replace a stored entry.
 */
using System.Diagnostics;
using Common.Enums.EntityEnums;
using Common.Exceptions;
using Common.Extensions;
using MiviZo.Infrastructure.UserSession.Interfaces;
using MiviZo.Infrastructure.UserSession.Models;
using DomainModel.Security;
using DomainServices.Interfaces.Notifiers;

namespace MiviZo.Infrastructure.UserSession.Services
{
    internal class AccessTokenCurrentUserSessionDataProvider : IAccessTokenCurrentUserSessionDataProvider
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IHttpContextEndpointMetadataUtilityService httpContextEndpointMetadataUtilityService;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ISecurityContextProvider securityContextProvider;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ICreateUserSessionDataSubservice createUserSessionDataSubservice;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IUserSessionProvider userSessionProvider;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ISecurityValidationService securityValidationService;

        public AccessTokenCurrentUserSessionDataProvider(
            IHttpContextEndpointMetadataUtilityService httpContextEndpointMetadataUtilityService,
            ISecurityContextProvider securityContextProvider,
            ICreateUserSessionDataSubservice createUserSessionDataSubservice,
            IUserSessionProvider userSessionProvider,
            ISecurityClientNotifier securityClientNotifier,
            IUserSessionChangeClientNotifier userSessionChangeClientNotifier,
            ISecurityValidationService securityValidationService
        )
        {
            this.httpContextEndpointMetadataUtilityService = httpContextEndpointMetadataUtilityService;
            this.securityContextProvider = securityContextProvider;
            this.createUserSessionDataSubservice = createUserSessionDataSubservice;
            this.userSessionProvider = userSessionProvider;
            this.securityValidationService = securityValidationService;
        }

        /// <summary>
        /// True for the hosted-service-executor and synchronization-user types, or for a
        /// synchronization client as defined below; the "is ... or ..." pattern binds before "||".
        /// </summary>
        private bool CheckIfSecurityContextIsValidToCreateSessionEntry(ISecurityContext securityContext)
        {
            return securityContext.TypeOfUser is TypeOfUserEnum.HostedServiceExecutor or TypeOfUserEnum.SynchronizationUser ||
                CheckIfSecurityContextOfSynchronizationClient(securityContext);
        }

        /// <summary>
        /// A synchronization client needs a non-empty client name and must be either a main
        /// administrator for its subtype or an Active Directory synchronization client.
        /// </summary>
        private bool CheckIfSecurityContextOfSynchronizationClient(ISecurityContext securityContext)
        {
            return !string.IsNullOrEmpty(securityContext.SynchronizationClientName) &&
                (securityContext.TypeOfUser.IsMainAdministrator(securityContext.AdministratorUserSubtype) ||
                    securityContext.IsActiveDirectorySynchronizationClient);
        }

        public async Task<UserSessionData> GetCurrentUserSessionData()
        {
            var securityContext = securityContextProvider.Get();
            // This client name short-circuits all validation: the session is built directly from
            // the context with the client name as its token, is non-mobile and is not stored.
            if (securityContext.SynchronizationClientName == "StationCockpitShare")
            {
                return new UserSessionData("StationCockpitShare", securityContext, false);
            }
            // The context is disposed at method exit, after any AddSession call below.
            await using var userSessionDataContext = userSessionProvider.GetSharedUserSessionDataContext(false);

            var isSessionOverrideEndpoint = httpContextEndpointMetadataUtilityService.GetIsSessionOverrideEndpoint();
            var sessionValidationResult = await securityValidationService.ValidateWithCurrentSession(securityContext, isSessionOverrideEndpoint);
            if (sessionValidationResult.DoesUserExist && sessionValidationResult.IsUserValid)
            {
                var existingUserSession = userSessionDataContext.GetSingle(securityContext.UserId);
                return existingUserSession;
            }
            else if (securityContext.TypeOfUser == TypeOfUserEnum.Mobile)
            {
                var mobileUserSession = await createUserSessionDataSubservice.CreateNewSessionEntry(securityContext, isMobileSession: true);
                return mobileUserSession;
            }
            else if (!isSessionOverrideEndpoint && !CheckIfSecurityContextIsValidToCreateSessionEntry(securityContext))
            {
                throw new UnauthorizedOperationException(isDomainException: true, message: $"Cannot create or replace session entry from user {securityContext.UserId}. Session validation result DoesUserExist: {sessionValidationResult.DoesUserExist}, IsUserValid: {sessionValidationResult.IsUserValid}.");
            }
            else
            {
                // The database check is the last gate before replacing the stored session; the
                // session is created only after it passes, then added under its user id.
                var databaseValidationResult = await securityValidationService.ValidateWithDatabase(securityContext);
                if (!databaseValidationResult.DoesUserExist || !databaseValidationResult.IsUserValid)
                {
                    throw new UnauthorizedOperationException(isDomainException: true, message: $"Cannot create or replace session entry from user {securityContext.UserId}. Database validation result DoesUserExist: {databaseValidationResult.DoesUserExist}, IsUserValid: {databaseValidationResult.IsUserValid}");
                }

                var userSession = await createUserSessionDataSubservice.CreateNewSessionEntry(securityContext, false);
                await userSessionDataContext.AddSession(userSession.UserId, userSession);

                return userSession;
            }
        }
    }
}
