/*
 * Emits one event, with flags choosing storing, publishing and internal queueing, or opens a scope
 * that groups events.
 */
using DomainServices.Contracts.Synchronization.Events;

namespace DomainServices.Interfaces.Synchronization.Internal.Events;

public interface IEventEmitter
{
    Task<bool> EmitEvent(BaseSynchronizationEvent currentEvent, string exchangeName, bool store, bool publish, bool internalQueue, List<string> headers);
    IEventTransactionScope BeginTransaction();
}
