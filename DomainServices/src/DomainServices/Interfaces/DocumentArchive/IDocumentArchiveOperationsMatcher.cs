/*
 * Chooses an operations handler by sender/receiver type. The result is nullable.
 */
using DomainModel.Enums;

namespace DomainServices.Interfaces.DocumentArchive;

public interface IDocumentArchiveOperationsMatcher
{
    IDocumentArchiveOperationsHandlerService? GetValidDocumentArchiveOperationsHandlerService(
        DocumentArchiveSenderReceiverType type);
}
