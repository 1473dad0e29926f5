using DomainServices.Interfaces.Synchronization.Handlers;

namespace Services.CommonServices;

/// <summary>
/// Base for permissions subservices. Adds Synchronization helpers so that subservices don't implement them individually.
/// </summary>
public abstract class BasePermissionsSubservice
{
    private readonly ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider;

    public BasePermissionsSubservice(ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider)
    {
        this.synchronizationHandlerScopeProvider = synchronizationHandlerScopeProvider;
    }

    /// <inheritdoc/>
    public Task<bool> ShouldSkipPermissionCheckingForSynchronization()
    {
        // Returns true inside a synchronization handler scope, so permission checks can be skipped
        // there. The result is already complete when returned.
        return Task.FromResult(synchronizationHandlerScopeProvider.CheckIfInHandlerScope());
    }
}
