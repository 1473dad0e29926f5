/*
 * Stores events without publishing them. The exchange name is not used, and the headers are kept
 * by attaching them to each event before it is saved. Both methods return true once the storage
 * call completes.
 */
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Synchronization.Internal.Events;
using DomainServices.Interfaces.Synchronization.Internal.EventEmitterStrategies;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DomainServices.Services.Synchronization.Internal.EventEmitterStrategies;

public class StoreEventEmitterStrategy : IEventEmitterStrategy
{
    private readonly IEventStorage eventStorage;

    public StoreEventEmitterStrategy(IEventStorageProvider eventStorageProvider)
    {
        eventStorage = eventStorageProvider.GetEventStorage();
    }

    public async Task<bool> EmitEvent(BaseSynchronizationEvent currentEvent, string exchangeName, List<string> headers)
    {
        // This changes the caller's event object, so the headers travel with the event into
        // storage.
        currentEvent.Headers = headers;
        await eventStorage.SaveEvent(currentEvent);
        return true;
    }

    public async Task<bool> EmitEvents(List<BaseSynchronizationEvent> events, string exchangeName,
        List<string> headers)
    {
        // Every event gets the same list instance, so a later change to that list shows on all of
        // them.
        foreach (var baseSynchronizationEvent in events)
        {
            baseSynchronizationEvent.Headers = headers;
        }
        // Saved in a single call, only after every event has its headers.
        await eventStorage.SaveEvents(events);
        return true;
    }
}
