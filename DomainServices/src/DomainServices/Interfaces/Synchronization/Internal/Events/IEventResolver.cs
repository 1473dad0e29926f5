/*
 * Applies one synchronization event and reports the outcome as a bool.
 */
using DomainServices.Contracts.Synchronization.Events;

namespace DomainServices.Interfaces.Synchronization.Internal.Events;

public interface IEventResolver
{
    Task<bool> ResolveEvent(BaseSynchronizationEvent eventToResolve);
}
