/*
 * Sends pending document archive events from local storage, taking the path that matches the
 * configured synchronization role. On a client, up to 5 stored events are sent one by one through
 * the client events subservice. On the master, the batch size comes from the batch size manager
 * and each event is emitted to the docs-to-clients header exchange. In both paths, sending stops
 * at the first failure and only the events sent before it are deleted, so the rest stay stored for
 * a later run. The master also times each run and reports it back to the batch size manager.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Interfaces.Synchronization.Internal.Events;
using DomainServices.Services.Synchronization.Helpers;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainServices.Interfaces.Synchronization.Internal.Management;

namespace DomainServices.Services.Synchronization.Internal;

public class SynchronizationMasterDocumentArchiveEventEmitService : ISynchronizationMasterDocumentArchiveEventEmitService
{
    readonly IEventBatchSizeManager eventBatchSizeManager;
    readonly DomainServices.Interfaces.Synchronization.ISynchronizationSettingsService synchronizationSettingsService;
    readonly IClientEventStorage clientEventStorage;
    readonly IMasterEventStorage masterEventStorage;
    readonly IEventEmitter eventEmitter;
    readonly ISynchronizationClientEventsSubservice synchronizationClientEventsSubservice;

    public SynchronizationMasterDocumentArchiveEventEmitService(
        IEventBatchSizeManager eventBatchSizeManager,
        DomainServices.Interfaces.Synchronization.ISynchronizationSettingsService synchronizationSettingsService,
        IClientEventStorage clientEventStorage,
        ISynchronizationMasterClientsManager synchronizationMasterClientsManager,
        IMasterEventStorage masterEventStorage,
        IEventEmitter eventEmitter,
        ISynchronizationClientEventsSubservice synchronizationClientEventsSubservice)
    {
        this.eventBatchSizeManager = eventBatchSizeManager;
        this.synchronizationSettingsService = synchronizationSettingsService;
        this.clientEventStorage = clientEventStorage;
        this.masterEventStorage = masterEventStorage;
        this.eventEmitter = eventEmitter;
        this.synchronizationClientEventsSubservice = synchronizationClientEventsSubservice;
    }

    public async Task Run()
    {
        // Any role other than Master or Client falls through the switch, and nothing is read or
        // sent.
        switch (synchronizationSettingsService.GetSynchronizationRole())
        {
            case SynchronizationRoleEnum.Master:
                await SyncForMaster();
                break;
            case SynchronizationRoleEnum.Client:
                await SyncForClient();
                break;
        }
    }

    private async Task SyncForClient()
    {
        const int batchSize = 5;

        var docEvents = await clientEventStorage.GetDocumentsEvents(batchSize);
        if (docEvents == null) return;

        var eventsList = docEvents ?? docEvents.ToList();
        if (eventsList.Count == 0) return;

        var sent = new List<BaseDocumentArchiveSynchronizationEvent>(eventsList.Count);

        foreach (var ev in eventsList)
        {
            var ok = await synchronizationClientEventsSubservice.EmitDocumentArchiveEvent(ev);
            if (!ok) 
            { 
                // Stopping here keeps the send order. For example, if the third of 5 events fails,
                // only the first two are deleted, and events three to five are retried on the next
                // run.
                break;
            }
            sent.Add(ev);
        }

        if (sent.Count > 0)
            await clientEventStorage.DeleteDocumentsEvents(sent);
    }

    private async Task SyncForMaster()
    {
        int batchSize = eventBatchSizeManager.GetCurrentDocBatchSize();
        string exchange = SynchronizationNamingHelper.GetDocsToClientsHeaderExchangeName();

        // The stopwatch starts before the read, so the time reported covers both fetching and
        // emitting.
        var sw = Stopwatch.StartNew();
        var events = await masterEventStorage.GetDocumentsEvents(batchSize);
        if (events == null || events.Count == 0) return;

        var eventsToDelete = new List<BaseDocumentArchiveSynchronizationEvent>(events.Count);
        foreach (var ev in events)
        {
            // An event with no headers is emitted with an empty header list.
            var headers = ev.Headers ?? new List<string>();
            var ok = await eventEmitter.EmitEvent(ev, exchange, false, true, false, headers: headers);
            if (!ok)
            {
                break;
            }
            eventsToDelete.Add(ev);
        }

        sw.Stop();
        // update batch size
        eventBatchSizeManager.UpdateDocsBatchSizeAfterRun(events.Count, sw.Elapsed);

        if (eventsToDelete.Count > 0)
        {
            // Deletion happens after the timing is reported, so it does not count toward the
            // elapsed time used for batch sizing.
            await masterEventStorage.DeleteDocumentsEvents(eventsToDelete);
        }
    }
}
