/*
 * Publishes one batch of stored synchronization events. The exchange depends on the role: a master
 * sends to the clients exchange and any other role sends to the master exchange. Up to the current
 * batch size is read from storage and emitted in order. Only the events that were emitted are then
 * deleted, and the fetched count and elapsed time are passed to the batch size manager to size the
 * next run.
 */
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Interfaces.Synchronization.Internal.Events;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Services.Synchronization.Helpers;
using Common.Enums.EntityEnums;
using System.Diagnostics;

namespace DomainServices.Services.Synchronization.Internal;

public class EventPublisherService : IEventPublisherService
{
    private readonly IEventBatchSizeManager eventBatchSizeManager;
    private readonly ISynchronizationSettingsService synchronizationSettingsService;
    private readonly IEventStorageProvider eventStorageProvider;
    private readonly IEventEmitter eventEmitter;

    public EventPublisherService(
        IEventBatchSizeManager eventBatchSizeManager,
        ISynchronizationSettingsService synchronizationSettingsService,
        IEventStorageProvider eventStorageProvider,
        IEventEmitter eventEmitter)
    {
        this.eventBatchSizeManager = eventBatchSizeManager;
        this.synchronizationSettingsService = synchronizationSettingsService;
        this.eventStorageProvider = eventStorageProvider;
        this.eventEmitter = eventEmitter;
    }

    public async Task Run()
    {
        IEventStorage eventStorage = eventStorageProvider.GetEventStorage();
        string exchange = synchronizationSettingsService.GetSynchronizationRole() == SynchronizationRoleEnum.Master
            ? SynchronizationNamingHelper.GetToClientsHeaderExchangeName()
            : SynchronizationNamingHelper.GetToMasterHeaderExchangeName();

        int batchSize = eventBatchSizeManager.GetCurrentBatchSize();
        Stopwatch sw = Stopwatch.StartNew();
        var events = await eventStorage.GetEventsToPublish(batchSize);
        var eventsToDelete = new List<Contracts.Synchronization.Events.BaseSynchronizationEvent>();
        foreach (var syncEvent in events)
        {
            // The event's own headers are passed along so a header exchange can route it.
            var emitted = await eventEmitter.EmitEvent(syncEvent, exchange, false, true, false, syncEvent.Headers);
            if (!emitted)
            {
                // Stopping at the first failure keeps this event and every later one in storage,
                // so the next run retries them in the same order.
                break;
            }
            eventsToDelete.Add(syncEvent);
        }
        // The measured time covers the fetch and the emits but not the deletion.
        sw.Stop();
        await eventStorage.ClearEvents(eventsToDelete);
        // The fetched count is passed, not the emitted count, so a full batch that stopped early
        // but finished in under 3 seconds still doubles the size.
        eventBatchSizeManager.UpdateBatchSizeAfterRun(events.Count, sw.Elapsed);
    }
}
