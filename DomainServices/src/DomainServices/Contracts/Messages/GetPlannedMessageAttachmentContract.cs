/*
 * Builds the view of a planned message's attachment from a document-archive file metadata record.
 * Name, byte size and file id come from the metadata, and the id and category come from the
 * caller.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using DocumentArchive.Abstractions.Dtos;

namespace DomainServices.Contracts.Messages;

public class GetPlannedMessageAttachmentContract
{
    public Guid Id { get; set; }

    public GetPlannedMessageAttachmentDocumentContract Document { get; set; }

    public string Name { get; set; }

    public long Size { get; set; }

    public AttachmentSourceEnum Source { get; set; }

    public FileCategoryEnum FileCategory { get; set; }

    public GetPlannedMessageAttachmentContract(Guid id, FileCategoryEnum fileCategory, FileMetadataDto attachment)
    {
        // Every later property reads from the metadata, so a null record is rejected before
        // anything is set.
        if (attachment == null)
            throw new ArgumentNullException(nameof(attachment));

        Id = id;
        // Source is fixed here and does not depend on any input.
        Source = AttachmentSourceEnum.DocumentsArchive;
        FileCategory = fileCategory;
        Document = new GetPlannedMessageAttachmentDocumentContract(attachment.Id);
        Size = attachment.SizeBytes;
        Name = attachment.Name;
    }
}
