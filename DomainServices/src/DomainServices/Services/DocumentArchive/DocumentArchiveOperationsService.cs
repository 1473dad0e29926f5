/*
 * Queues document archives for sending to a set of clients, and routes received chunks and delete
 * requests to a handler picked by sender/receiver type. Sending turns the client list into a
 * case-insensitive key, so a request matching an already queued archive, type, directory flag and
 * client set is not queued again.
 */
using Contracts.DocumentArchive;
using DomainModel.Entitites;
using DomainModel.Enums;
using DomainServices.Interfaces.DocumentArchive;
using DomainServices.Interfaces.Synchronization;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;


namespace DomainServices.Services.DocumentArchive;

public class DocumentArchiveOperationsService : IDocumentArchiveOperationsService
{
    private readonly IDocumentArchiveFileService _documentArchiveFileService;
    private readonly IRepository<DocumentArchiveProcessingQueue> _repository;
    private readonly IDocumentArchiveOperationsMatcher _documentArchiveOperationsMatcher;

    public DocumentArchiveOperationsService(IDocumentArchiveFileService documentArchiveFileService,
        IRepository<DocumentArchiveProcessingQueue> repository,
        IDocumentArchiveOperationsMatcher documentArchiveOperationsMatcher,
        ISynchronizationEventEmitterService synchronizationEventEmitterService)
    {
        this._documentArchiveFileService = documentArchiveFileService;
        this._repository = repository;
        this._documentArchiveOperationsMatcher = documentArchiveOperationsMatcher;
    }

    public async Task SendDocumentArchive(Guid documentArchiveId, bool isDirectory,
        DocumentArchiveSenderReceiverType senderReceiverType, List<string> clients)
    {
        // An empty list returns early, but a null list does not: it is treated as an empty list
        // below.
        if (clients?.Count == 0) return;
        // Trims entries, drops blank ones, removes case-insensitive duplicates and sorts, so the
        // same set of clients always gives the same list whatever its input order.
        var normalizedClients = (clients ?? new List<string>())
            .Where(c => !string.IsNullOrWhiteSpace(c))
            .Select(c => c.Trim())
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .OrderBy(c => c, StringComparer.OrdinalIgnoreCase)
            .ToList();

        // For files, this runs before the duplicate check, so it happens even when no new queue
        // entry is added.
        if (!isDirectory)
            await _documentArchiveFileService.SetFileGeneratingEventState(documentArchiveId, false);

        // Example: [" B", "a", "b"] becomes ["a", "B"], giving the key "a|b".
        var clientsKey = string.Join("|", normalizedClients).ToLowerInvariant();

        // A match needs all four fields to be equal.
        var exists = await _repository
            .GetMany(a => a.DocumentArchiveId == documentArchiveId
                          && a.SenderReceiverType == senderReceiverType
                          && a.IsDirectory == isDirectory
                          && a.ClientsKey == clientsKey)
            .AnyAsync();

        if (exists) return;

        _repository.Add(new DocumentArchiveProcessingQueue
        {
            DocumentArchiveId = documentArchiveId,
            SenderReceiverType = senderReceiverType,
            Clients = normalizedClients,
            ClientsKey = clientsKey,
            IsDirectory = isDirectory
        });

        await _repository.SaveChangesAsync();
    }

    public async Task ReceiveDocumentArchive(DocumentArchiveOperationContract contract, string clientName)
    {
        // The handler comes from the matcher, chosen by the contract's sender/receiver type; the
        // received chunk is passed to it unchanged.
        var service =
            _documentArchiveOperationsMatcher.GetValidDocumentArchiveOperationsHandlerService(
                contract.SenderReceiverType);

        await service.HandelReceivedChunk(contract.Contract);
    }

    public async Task DeleteDocumentArchive(DocumentArchiveOperationContract contract, string clientName)
    {
        // The handler is chosen the same way as for received chunks.
        var service =
            _documentArchiveOperationsMatcher.GetValidDocumentArchiveOperationsHandlerService(
                contract.SenderReceiverType);

        await service.HandelDelete(contract.Contract);
    }
}
