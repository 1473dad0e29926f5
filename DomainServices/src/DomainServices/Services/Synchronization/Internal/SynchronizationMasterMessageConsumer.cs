/*
 * Takes a queued synchronization message, unwraps its event, and passes that event to the master
 * events subservice. The result is that subservice's success flag.
 */
using System;
using System.Threading.Tasks;
using DomainServices.Contracts.Synchronization.Rabbit;
using DomainServices.Interfaces.Synchronization.Internal;

namespace DomainServices.Services.Synchronization.Internal;

public class SynchronizationMasterMessageConsumer : ISynchronizationMasterMessageConsumer
{
    private readonly ISynchronizationMasterEventsSubservice synchronizationMasterEventsSubservice;

    public SynchronizationMasterMessageConsumer(ISynchronizationMasterEventsSubservice synchronizationMasterEventsSubservice)
    {
        this.synchronizationMasterEventsSubservice = synchronizationMasterEventsSubservice;
    }

    public async Task<bool> ConsumeSynchronizationMessage<T>(QueueMessage<T> message) where T : DomainServices.Contracts.Synchronization.Events.BaseSynchronizationEvent
    {
        // A null message throws here, before the subservice is reached.
        if (message == null)
        {
            throw new ArgumentNullException(nameof(message));
        }

        var currentEvent = message.Data;

        // False means resolution failed and was already logged by the subservice. No exception
        // from resolution reaches this caller.
        return await synchronizationMasterEventsSubservice.ResolveEvent(currentEvent);
    }
}
