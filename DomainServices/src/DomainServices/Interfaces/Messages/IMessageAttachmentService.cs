/*
 * Handles message attachments: downloading one by its file location, reading the attachment
 * metadata for a message, and adding an attachment, which returns an add-operation result.
 */
using DomainServices.Contracts.Common;
using DomainServices.Contracts.DocumentArchive.Files;
using DomainServices.Contracts.Messages;

namespace DomainServices.Interfaces.Messages;

public interface IMessageAttachmentService
{
    Task<DownloadResultContract> DownloadAttachment(FileLocationContract contract);

    Task<GetMessageAttachmentsMetadataContract> GetMessageAttachmentsMetadata(Guid messageId);

    Task<AddOperationResultContract> Add(AddMessageAttachmentContract contract);
}
