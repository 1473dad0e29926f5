/*
 * Emits one event, with flags to skip a handler scope or mark it forwarded, or opens a transaction
 * scope.
 */
using DomainServices.Contracts.Synchronization.Events;

namespace DomainServices.Interfaces.Synchronization.Internal.Events;

public interface ISynchronizationEventsSubservice
{
    Task EmitEvent(BaseSynchronizationEvent currentEvent, bool skipSynchronizationHandlerScope = false, bool forwarded = false);
    IEventTransactionScope BeginTransaction();
}
