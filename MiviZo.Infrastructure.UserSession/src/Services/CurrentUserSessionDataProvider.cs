/*
 * Picks the source of the current user's session data: inside a synchronization handler scope it
 * defers to the synchronization provider, otherwise to the access-token provider. Only the
 * access-token path honours TempOverrideDepartmentStationId, which lets a caller make the returned
 * session report a different department station.
 */
using System.Diagnostics;
using MiviZo.Infrastructure.UserSession.Interfaces;
using MiviZo.Infrastructure.UserSession.Models;
using DomainServices.Interfaces.Synchronization.Handlers;

namespace MiviZo.Infrastructure.UserSession.Services
{
    internal class CurrentUserSessionDataProvider : ICurrentUserSessionDataProvider
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IAccessTokenCurrentUserSessionDataProvider accessTokenCurrentUserSessionDataProvider;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ISynchronizationCurrentUserSessionDataProvider synchronizationCurrentUserSessionDataProvider;

        public CurrentUserSessionDataProvider(
            ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider,
            IAccessTokenCurrentUserSessionDataProvider accessTokenCurrentUserSessionDataProvider,
            ISynchronizationCurrentUserSessionDataProvider synchronizationCurrentUserSessionDataProvider
        )
        {
            this.synchronizationHandlerScopeProvider = synchronizationHandlerScopeProvider;
            this.accessTokenCurrentUserSessionDataProvider = accessTokenCurrentUserSessionDataProvider;
            this.synchronizationCurrentUserSessionDataProvider = synchronizationCurrentUserSessionDataProvider;
        }

        /// <summary>
        /// Settable per instance; while it holds a value, every access-token session returned by
        /// this instance has its DepartmentStationId replaced. Set it back to null to stop the
        /// override.
        /// </summary>
        public Guid? TempOverrideDepartmentStationId { get; set; }

        public async Task<UserSessionData> GetCurrentUserSessionData()
        {
            if (synchronizationHandlerScopeProvider.CheckIfInHandlerScope())
            {
                return await synchronizationCurrentUserSessionDataProvider.GetCurrentUserSessionData();
            }

            var session = await accessTokenCurrentUserSessionDataProvider.GetCurrentUserSessionData();
            // The override is written onto the returned session object itself, not onto a copy
            // made here.
            if (TempOverrideDepartmentStationId.HasValue)
            {
                session.DepartmentStationId = TempOverrideDepartmentStationId.Value;
            }
            return session;
        }
    }
}
