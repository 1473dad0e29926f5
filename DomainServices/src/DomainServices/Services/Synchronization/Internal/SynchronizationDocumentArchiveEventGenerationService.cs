using System.Collections.Concurrent;
using Common.Enums.EntityEnums;
using Common.Logging;
using Contracts.DocumentArchive;
using DocumentArchive.Abstractions.Dtos;
using DomainModel;
using DomainModel.Entitites;
using DomainServices.Interfaces.DocumentArchive;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Interfaces.Synchronization.Internal.Management;
using DomainServices.Services.DocumentArchive;
using Microsoft.EntityFrameworkCore;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Synchronization.Internal;

public class SynchronizationDocumentArchiveEventGenerationService : ISynchronizationDocumentArchiveEventGenerationService
{
    private readonly IRepository<DocumentArchiveProcessingQueue> repository;
    private readonly ILogger logger;
    private readonly IDataContextProvider<DomainModel.DataEntitiesContext> dataContextProvider;
    private readonly IDocumentArchiveFileService documentArchiveFileService;
    private readonly ISynchronizationSettingsService synchronizationSettingsService;
    private readonly ISynchronizationEventEmitterService synchronizationEventEmitterService;
    private readonly IDocumentArchiveOperationsMatcher documentArchiveOperationsMatcher;

    // How many times one generation pass (one queue entry) may fail before the entry is considered
    // poisoned; a poisoned entry is removed from the queue instead of blocking the queue forever.
    private const int MaxGenerationAttempts = 10;

    // Failed generation attempts per queue entry. In-memory only: a restart gives a blocked entry
    // a fresh set of attempts.
    private static readonly ConcurrentDictionary<Guid, int> GenerationAttempts = new();

    // Queue entry the current run works on, set as soon as it has been loaded.
    private Guid? currentQueueEntryId;

    public SynchronizationDocumentArchiveEventGenerationService(
        IRepository<DocumentArchiveProcessingQueue> repository,
        ILogger logger,
        IDataContextProvider<DomainModel.DataEntitiesContext> dataContextProvider,
        IDocumentArchiveFileService documentArchiveFileService,
        ISynchronizationSettingsService synchronizationSettingsService,
        ISynchronizationEventEmitterService synchronizationEventEmitterService,
        IDocumentArchiveOperationsMatcher documentArchiveOperationsMatcher,
        ISynchronizationMasterEventGenerationStateManager synchronizationMasterEventGenerationStateManager,
        ISynchronizationMasterClientsManager synchronizationMasterClientsManager
    )
    {
        this.repository = repository;
        this.logger = logger;
        this.dataContextProvider = dataContextProvider;
        this.documentArchiveFileService = documentArchiveFileService;
        this.synchronizationSettingsService = synchronizationSettingsService;
        this.synchronizationEventEmitterService = synchronizationEventEmitterService;
        this.documentArchiveOperationsMatcher = documentArchiveOperationsMatcher;
    }

    public async Task Run()
    {
        var currentSynchronizationRole = synchronizationSettingsService.GetSynchronizationRole();

        if (currentSynchronizationRole == SynchronizationRoleEnum.NoSynchronization)
        {
            return;
        }

        // Bails out early on an empty queue, so no transaction is opened when there is nothing to
        // do.
        bool hasWork = await repository.GetAll().AnyAsync();
        if (!hasWork)
        {
            return;
        }

        Guid? queueEntryToDrop = null;
        try
        {
            // Both role handlers run inside one transaction; any exception discards their deletes
            // and state changes, and the entry stays queued for the next run.
            await using var scope = dataContextProvider.CreateTransactionScope();
            switch (currentSynchronizationRole)
            {
                case SynchronizationRoleEnum.Master:
                    await ForMaster();
                    break;
                case SynchronizationRoleEnum.Client:
                    await ForClient();
                    break;
                default: throw new ArgumentOutOfRangeException();
            }

            await scope.CommitAsync();
            // A successful commit clears the failure count of the entry, so later failures start
            // again at one.
            if (currentQueueEntryId != null)
            {
                GenerationAttempts.TryRemove(currentQueueEntryId.Value, out _);
            }
        }
        // The file is not completed yet; the next run picks the entry up again.
        catch (FileNotCompletedException)
        {
        }
        // The operation was cancelled; leave the entry for the next run and do not penalize it.
        catch (OperationCanceledException)
        {
            logger.Error($"Synchronizing document archive for {currentQueueEntryId} was cancelled.");
        }
        catch (Exception e)
        {
            // Dropping happens after the scope has been disposed, so the delete is not rolled back
            // with the failed transaction.
            queueEntryToDrop = RegisterFailedAttempt(e);
        }

        if (queueEntryToDrop != null)
        {
            await DropPoisonedQueueEntry(queueEntryToDrop.Value);
        }
    }

    // Counts the failed generation pass of the current queue entry and decides, whether the entry has
    // to be dropped from the queue so the rest of the queue is not blocked by it forever. Returns the
    // id of the entry to drop once MaxGenerationAttempts failed passes were reached, otherwise null.
    private Guid? RegisterFailedAttempt(Exception exception)
    {
        if (currentQueueEntryId == null)
        {
            // Failure before (or outside of) the queue item handling, e.g. while reading the queue -
            // nothing entry specific to retry or to drop.
            logger.Error(exception, "Generating document archive events failed.");
            return null;
        }

        var queueEntryId = currentQueueEntryId.Value;
        // Example: the tenth failure of one entry returns 10, reaches MaxGenerationAttempts and
        // drops the entry; failures two to nine return null without logging.
        var attempts = GenerationAttempts.AddOrUpdate(queueEntryId, 1, (_, current) => current + 1);

        if (attempts == 1)
        {
            // First failure of this entry - keep the full exception for diagnostics.
            logger.Error(exception, "Generating document archive events failed.");
            return null;
        }

        if (attempts < MaxGenerationAttempts)
        {
            // Repeated failure, but still below the limit: not logged again.
            return null;
        }

        logger.Error(exception,
            $"Generating document archive events failed {attempts} times for queue entry {queueEntryId}; giving up. "
            + "The entry is removed from the queue. The file keeps GeneratingShareEventsCompleted = false and therefore stays "
            + "marked as unfinished in the document archive.");
        // The counter is cleared so that an entry with the same id starts again at zero.
        GenerationAttempts.TryRemove(queueEntryId, out _);

        return queueEntryId;
    }

    // Removes the queue entry that could not be processed after repeated attempts, in its own
    // statement outside of the transaction of the regular run.
    private async Task DropPoisonedQueueEntry(Guid id)
    {
        try
        {
            // Raw SQL against the table, outside the repository, so the delete does not depend on
            // the state left by the failed run.
            int affected = await dataContextProvider.Get().Database.ExecuteSqlRawAsync(
                "DELETE FROM \"DocumentArchiveProcessingQueue\" WHERE \"Id\" = {0}", id);
            logger.Error($"Removed poisoned document archive queue entry {id}, {affected} row(s) affected.");
        }
        catch (Exception e)
        {
            logger.Error(e, $"Removing poisoned document archive queue entry {id} failed.");
        }
    }

    private async Task ForClient()
    {
        await SynchronizeDataForClient();
    }

    private async Task ForMaster()
    {
        var doc = await repository.GetFirstOrDefaultAsync();
        if (doc == null) return;

        // Set before any further work, so a failure from here on is counted against this entry.
        currentQueueEntryId = doc.Id;

        // A null client list does not match this check; it goes on to generation with empty
        // headers.
        if (doc.Clients?.Count == 0)
        {
            await repository.DeleteAsync(doc);
            if (!doc.IsDirectory)
            {
                await this.documentArchiveFileService.SetFileGeneratingEventState(doc.DocumentArchiveId, true);
            }

            return;
        }

        // Regular archive files are resolved through the file metadata; directories have no metadata of their
        // own, so the events are produced directly from the queue entry.
        if (!doc.IsDirectory)
        {
            var fileMetadata = await this.documentArchiveFileService.GetFileMetadata(new FileLocationDto(doc.DocumentArchiveId));
            if (fileMetadata == null)
            {
                // An entry without file metadata is removed and the file is marked done, instead
                // of being retried.
                await repository.DeleteAsync(doc);
                await documentArchiveFileService.SetFileGeneratingEventState(doc.DocumentArchiveId, true);
                return;
            }

            // An incomplete upload returns without removing the entry, so it stays first in the
            // queue and holds up the entries behind it until it completes.
            if (fileMetadata.Completed < 100)
                return;
        }

        var operationsService = documentArchiveOperationsMatcher.GetValidDocumentArchiveOperationsHandlerService(doc.SenderReceiverType);
        var events = await operationsService.GetSendEvents(new DocumantArchiveBaseSendReceiveContract()
        {
            Id = doc.DocumentArchiveId,
            IsDirectory = doc.IsDirectory
        }, null);

        // Each event is addressed to the clients listed on the queue entry through its headers.
        var headers = doc.Clients?.ToList() ?? new List<string>();
        foreach (var ev in events)
        {
            ev.Headers = headers;
            await synchronizationEventEmitterService.EmitEvent(ev, false);
        }

        if (!doc.IsDirectory)
        {
            await documentArchiveFileService.SetFileGeneratingEventState(doc.DocumentArchiveId, true);
        }

        repository.Delete(doc);
        await repository.SaveChangesAsync();
    }

    /// <summary>
    /// The token is never used; the client side emits the events to the master without any client
    /// headers.
    /// </summary>
    private async Task SynchronizeDataForClient(CancellationToken ct = default)
    {
        var doc = await repository.GetFirstOrDefaultAsync();
        if (doc == null) return;

        currentQueueEntryId = doc.Id;

        var operationsService = documentArchiveOperationsMatcher.GetValidDocumentArchiveOperationsHandlerService(doc.SenderReceiverType);
        var events = await operationsService.GetSendEvents(new DocumantArchiveBaseSendReceiveContract()
        {
            Id = doc.DocumentArchiveId,
            IsDirectory = doc.IsDirectory
        }, null);

        foreach (var ev in events)
        {
            await synchronizationEventEmitterService.EmitEvent(ev, false);
        }

        if (!doc.IsDirectory)
        {
            await documentArchiveFileService.SetFileGeneratingEventState(doc.DocumentArchiveId, true);
        }

        repository.Delete(doc);
        await repository.SaveChangesAsync();
    }
}
