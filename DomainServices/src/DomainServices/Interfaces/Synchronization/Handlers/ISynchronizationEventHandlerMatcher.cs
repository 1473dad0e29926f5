/*
 * Picks one handler for a given event and returns it through the handler interface, so callers
 * depend on no concrete handler.
 */
using DomainServices.Contracts.Synchronization.Events;

namespace DomainServices.Interfaces.Synchronization.Handlers;

public interface ISynchronizationEventHandlerMatcher
{
    ISynchronizationEventHandler GetValidSynchronizationHandler(
        BaseSynchronizationEvent synchronizationEvent);
}
