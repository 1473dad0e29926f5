/*
 * Pairs a document archive file id with an optional display name.
 */
namespace DomainServices.Dto.Messages
{
    public class MessageDocumentArchiveAttachmentDto
    {
        public Guid DocumentArchiveFileId { get; set; }

        public string? Name { get; set; }
    }
}
