/*
 * Tracks one active handler scope per provider instance, holding the user session of the event
 * being processed. Begin creates a scope only when none is open; later calls return the same scope
 * and raise a nesting counter. Each Dispose undoes one Begin, and the scope is cleared only at the
 * outermost level. Handlers sharing a provider therefore see the outermost caller's session.
 */
using DomainServices.Contracts.Security;
using DomainServices.Interfaces.Synchronization.Handlers;

namespace DomainServices.Services.Synchronization.Handlers;

public class SynchronizationHandlerScopeProvider : ISynchronizationHandlerScopeProvider
{
    private SynchronizationHandlerScope? currentSynchronizationHandlerScope;
    private int nestedBeginCount;
    
    /// <summary>
    /// The passed session is used only when a new scope is created and is ignored for nested calls.
    /// Example: Begin(a) then Begin(b) leaves the count at 1, and both calls return the scope
    /// holding a.
    /// </summary>
    public SynchronizationHandlerScope Begin(UserSessionContract? userSessionContract)
    {
        if (currentSynchronizationHandlerScope is not null)
        {
            nestedBeginCount++;
        }
        currentSynchronizationHandlerScope ??= new SynchronizationHandlerScope(this, userSessionContract);
        
        return currentSynchronizationHandlerScope;
    }

    public bool CheckIfInHandlerScope()
    {
        return currentSynchronizationHandlerScope is not null;
    }

    public SynchronizationHandlerScope? GetCurrentContext()
    {
        return currentSynchronizationHandlerScope;
    }

    public class SynchronizationHandlerScope : IDisposable
    {
        private readonly SynchronizationHandlerScopeProvider scopeProvider;
        private readonly UserSessionContract? userSessionContract;

        public SynchronizationHandlerScope(SynchronizationHandlerScopeProvider currentScopeProvider, UserSessionContract? userSessionContract)
        {
            this.scopeProvider = currentScopeProvider;
            // Registering itself here makes the new scope current even when it is constructed
            // outside Begin.
            this.scopeProvider.currentSynchronizationHandlerScope = this;
            this.userSessionContract = userSessionContract;
        }

        public UserSessionContract? GetCurrentProcessedEventSession()
        {
            return userSessionContract;
        }

        public void Dispose()
        {
            // A nested holder from Begin only releases its own share; the scope is cleared when
            // the outermost holder disposes.
            if (this.scopeProvider.nestedBeginCount > 0)
            {
                this.scopeProvider.nestedBeginCount--;
                return;
            }
            this.scopeProvider.currentSynchronizationHandlerScope = null;
        }
    }
}
