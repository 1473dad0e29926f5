/*
 * Begin (with an optional user session) and GetCurrentContext both return the nested
 * SynchronizationHandlerScope type of the concrete provider class. CheckIfInHandlerScope answers
 * with a bool.
 */
using DomainServices.Contracts.Security;
using DomainServices.Services.Synchronization.Handlers;

namespace DomainServices.Interfaces.Synchronization.Handlers
{
    public interface ISynchronizationHandlerScopeProvider
    {
        SynchronizationHandlerScopeProvider.SynchronizationHandlerScope Begin(
            UserSessionContract userSessionContract = null
        );

        bool CheckIfInHandlerScope(
        );

        SynchronizationHandlerScopeProvider.SynchronizationHandlerScope GetCurrentContext(
        );
    }
}
