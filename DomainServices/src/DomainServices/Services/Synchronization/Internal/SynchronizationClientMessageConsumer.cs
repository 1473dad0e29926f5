/*
 * Receives a queue message carrying a synchronization event and forwards its Data payload to the
 * client events subservice, which handles the event; the consumer itself keeps no state.
 */
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Contracts.Synchronization.Rabbit;
using DomainServices.Interfaces.Synchronization.Internal;

namespace DomainServices.Services.Synchronization.Internal;

public class SynchronizationClientMessageConsumer : ISynchronizationClientMessageConsumer
{
    private readonly ISynchronizationClientEventsSubservice synchronizationClientEventsSubservice;

    public SynchronizationClientMessageConsumer(ISynchronizationClientEventsSubservice synchronizationClientEventsSubservice)
    {
        this.synchronizationClientEventsSubservice = synchronizationClientEventsSubservice;
    }

    public async Task ConsumeSynchronizationMessage<T>(QueueMessage<T> message) where T : BaseSynchronizationEvent
    {
        // A null message fails fast with ArgumentNullException; a null Data inside a message is
        // not checked here and is passed on as is.
        if (message == null)
        {
            throw new ArgumentNullException(nameof(message));
        }

        T currentEvent = message.Data;
        await this.synchronizationClientEventsSubservice.ConsumeEvent(currentEvent);
    }
}
