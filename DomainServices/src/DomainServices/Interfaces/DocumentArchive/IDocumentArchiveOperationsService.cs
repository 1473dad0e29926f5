/*
 * Sends an archive item, flagged as a directory or not, to named clients, and receives or deletes
 * one reported by a named client.
 */
using Contracts.DocumentArchive;
using DomainModel.Enums;

namespace DomainServices.Interfaces.DocumentArchive;

public interface IDocumentArchiveOperationsService
{
    Task SendDocumentArchive(Guid documentArchiveId, bool isDirectory,
        DocumentArchiveSenderReceiverType senderReceiverType, List<string> clients);

    Task ReceiveDocumentArchive(DocumentArchiveOperationContract contract, string clientName);
    Task DeleteDocumentArchive(DocumentArchiveOperationContract contract, string clientName);
}
