/*
 * Pairs an untyped payload object with the sender/receiver type it is tagged with.
 */
using DomainModel.Enums;

namespace Contracts.DocumentArchive
{
    public class DocumentArchiveOperationContract
    {
        public DocumentArchiveSenderReceiverType SenderReceiverType { get; set; }
        public object Contract { get; set; }
    }
}
