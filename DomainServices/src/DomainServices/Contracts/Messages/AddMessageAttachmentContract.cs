/*
 * Carries one attachment for an existing message: the raw bytes, the MIME type, the name and an
 * external id.
 */
using System;

namespace DomainServices.Contracts.Messages
{
    public class AddMessageAttachmentContract
    {
        public Guid MessageId { get; set; }
        public byte[] Content { get; set; }
        public string MimeType { get; set; }
        public string Name { get; set; }
        public string ExternalId { get; set; }
    }
}
