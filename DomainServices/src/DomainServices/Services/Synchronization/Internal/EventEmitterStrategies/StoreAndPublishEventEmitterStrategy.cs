/*
 * Persists events to the event storage and then publishes them with the base class's publish
 * logic. Storage comes first, so a stored copy exists before any publish is attempted.
 */
using Common.Logging;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Interfaces.Synchronization.Internal.Events;
using DomainServices.Interfaces.Synchronization.Internal.EventEmitterStrategies;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DomainServices.Services.Synchronization.Internal.EventEmitterStrategies;

public class StoreAndPublishEventEmitterStrategy : BasePublishEventEmitterStrategy, IEventEmitterStrategy
{
    private readonly IEventStorage eventStorage;

    public StoreAndPublishEventEmitterStrategy(
        ILogger logger,
        IEventStorageProvider eventStorageProvider,
        ISynchronizationRabbitProvider rabbitProvider) : base(rabbitProvider, logger)
    {
        // The storage is taken from the provider once and reused for every later emit.
        eventStorage = eventStorageProvider.GetEventStorage();
    }

    public override async Task<bool> EmitEvent(BaseSynchronizationEvent currentEvent, string exchangeName,
        List<string> headers)
    {
        // If saving throws, the event is not published. The base publish result is not inspected,
        // so true is returned once the publish call completes, whatever it reported.
        await eventStorage.SaveEvent(currentEvent);
        await base.EmitEvent(currentEvent, exchangeName, headers);
        return true;
    }

    public override async Task<bool> EmitEvents(List<BaseSynchronizationEvent> events, string exchangeName,
        List<string> headers)
    {
        // The whole list is saved in one call before any event is published.
        await eventStorage.SaveEvents(events);
        await base.EmitEvents(events, exchangeName, headers);
        return true;
    }
}
