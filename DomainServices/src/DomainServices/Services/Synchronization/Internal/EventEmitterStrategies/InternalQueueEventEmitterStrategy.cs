/*
 * Saves events to internal queue storage instead of publishing them. Each event is stored as a
 * consumable message under the exchange name, together with the headers. Both methods return true
 * once saving finishes, so a failed save can only surface as an exception from the storage.
 */
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Contracts.Synchronization.Rabbit;
using DomainServices.Interfaces.Synchronization.Internal.Events;
using DomainServices.Interfaces.Synchronization.Internal.EventEmitterStrategies;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DomainServices.Services.Synchronization.Internal.EventEmitterStrategies;

public class InternalQueueEventEmitterStrategy : IEventEmitterStrategy
{
    private readonly IEventInternalQueueStorage eventInternalQueueStorage;

    public InternalQueueEventEmitterStrategy(IEventInternalQueueStorage eventInternalQueueStorage)
    {
        this.eventInternalQueueStorage = eventInternalQueueStorage;
    }

    public async Task<bool> EmitEvent(BaseSynchronizationEvent currentEvent, string exchangeName, List<string> headers)
    {
        await eventInternalQueueStorage.SaveEvent(exchangeName, new ConsumableMessage(currentEvent), headers);
        return true;
    }

    public async Task<bool> EmitEvents(List<BaseSynchronizationEvent> events, string exchangeName,
        List<string> headers)
    {
        // Saves run one at a time in list order. An exception stops the loop and leaves the
        // earlier events saved.
        foreach (var e in events)
        {
            await eventInternalQueueStorage.SaveEvent(exchangeName, new ConsumableMessage(e), headers);
        }

        return true;
    }
}
