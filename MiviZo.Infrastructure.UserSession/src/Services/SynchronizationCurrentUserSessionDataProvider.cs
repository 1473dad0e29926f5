/*
 * Supplies session data while a synchronization handler runs, built from the current security
 * context rather than read from any stored session.
 */
using System.Diagnostics;
using Common.Exceptions;
using MiviZo.Infrastructure.UserSession.Interfaces;
using MiviZo.Infrastructure.UserSession.Models;
using DomainModel.Security;
using DomainServices.Interfaces.Synchronization.Handlers;

namespace MiviZo.Infrastructure.UserSession.Services
{
    internal class SynchronizationCurrentUserSessionDataProvider : ISynchronizationCurrentUserSessionDataProvider
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ISecurityContextProvider securityContextProvider;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider;

        public SynchronizationCurrentUserSessionDataProvider(ISecurityContextProvider securityContextProvider, ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider)
        {
            this.securityContextProvider = securityContextProvider;
            this.synchronizationHandlerScopeProvider = synchronizationHandlerScopeProvider;
        }

        public Task<UserSessionData> GetCurrentUserSessionData()
        {
            // A call outside a handler scope is refused with an UnauthorizedOperationException, so
            // callers such as CurrentUserSessionDataProvider check the scope first.
            if (!synchronizationHandlerScopeProvider.CheckIfInHandlerScope())
            {
                throw new UnauthorizedOperationException(isDomainException: false, isAngularMessageException: true);
            }

            var securityContext = securityContextProvider.Get();
            // A new object is built on each call and never stored, so changes made to it do not
            // carry over to the next call; the result is returned as an already completed task.
            var synchronizationUserSessionData = new SynchronizationUserSessionData(securityContext);
            return Task.FromResult(synchronizationUserSessionData as UserSessionData);
        }
    }
}
