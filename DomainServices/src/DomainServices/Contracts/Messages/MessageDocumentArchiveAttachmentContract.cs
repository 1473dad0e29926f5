/*
 * Describes an attachment from the document archive by file id and name, and converts it to the
 * matching DTO.
 */
using Common.Attributes.Validation;
using DomainServices.Dto.Messages;

namespace DomainServices.Contracts.Messages;

public class MessageDocumentArchiveAttachmentContract
{
    [TranslatedRequired]
    public Guid? DocumentArchiveFileId { get; set; }

    [TranslatedRequired]
    public string Name { get; set; }

    public MessageDocumentArchiveAttachmentDto ToDto()
    {
        // Both properties are marked required, so ToDto expects validation to have run first; a
        // null DocumentArchiveFileId makes Value throw InvalidOperationException.
        return new MessageDocumentArchiveAttachmentDto()
        {
            DocumentArchiveFileId = DocumentArchiveFileId!.Value,
            Name = Name,
        };
    }
}
