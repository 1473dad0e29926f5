/*
 * Handles archive operations on untyped object contracts: building outgoing synchronization
 * events, which may be null, and acting on received chunks, deletes, creates and renames.
 */
using DomainServices.Contracts.Synchronization.Events;

namespace DomainServices.Interfaces.DocumentArchive;

public interface IDocumentArchiveOperationsHandlerService
{
    Task<IEnumerable<BaseSynchronizationEvent>?> GetSendEvents(object contract, byte[]? documentData);
    Task HandelReceivedChunk(object contract);
    Task HandelDelete(object contract);
    Task HandelCreate(object contract);
    Task HandelRename(object contract);
}
