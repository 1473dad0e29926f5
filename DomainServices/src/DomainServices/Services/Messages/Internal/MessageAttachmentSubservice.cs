/*
 * Turns message attachment inputs into attachment DTOs. Files that already sit in an archive
 * become DTOs directly with their existing id, while uploaded files are first saved to the message
 * attachment archive and the DTO takes the new file id.
 */
using Common.Enums.EntityEnums;
using DocumentArchive.Abstractions;
using DocumentArchive.Abstractions.Dtos;
using DomainModel.Security;
using DomainServices.Dto.Messages;
using DomainServices.Interfaces.DocumentArchive;
using DomainServices.Interfaces.Messages.Internal;
using System;
using System.Threading.Tasks;

namespace DomainServices.Services.Messages.Internal;

internal class MessageAttachmentSubservice : IMessageAttachmentSubservice
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private IFileCategoryDocumentArchiveFactory fileCategoryDocumentArchiveFactory;

    public MessageAttachmentSubservice(ISecurityContextProvider securityContextProvider, IFileCategoryDocumentArchiveFactory fileCategoryDocumentArchiveFactory) => this.fileCategoryDocumentArchiveFactory = fileCategoryDocumentArchiveFactory;

    /// <summary>
    /// No archive call is made, so the task completes at once; the given file id is kept and tagged
    /// with the document archive category.
    /// </summary>
    public Task<MessageAttachmentDto> CreateDocumentArchiveAttachment(MessageDocumentArchiveAttachmentDto documentArchiveAttachment)
    {
        if (documentArchiveAttachment == null)
        {
            throw new ArgumentNullException(nameof(documentArchiveAttachment));
        }

        return Task.FromResult(new MessageAttachmentDto()
        {
            Name = documentArchiveAttachment.Name,
            DocumentArchiveFileId = documentArchiveAttachment.DocumentArchiveFileId,
            FileCategory = FileCategoryEnum.DocumentArchive
        });
    }

    /// <summary>
    /// Same as CreateDocumentArchiveAttachment except for the category: the file is taken to be in
    /// the message attachment archive already, and nothing is saved.
    /// </summary>
    public Task<MessageAttachmentDto> CreateDocumentArchiveMessageAttachment(MessageDocumentArchiveAttachmentDto documentArchiveMessageAttachment)
    {
        if (documentArchiveMessageAttachment == null)
        {
            throw new ArgumentNullException(nameof(documentArchiveMessageAttachment));
        }

        return Task.FromResult(new MessageAttachmentDto()
        {
            Name = documentArchiveMessageAttachment.Name,
            DocumentArchiveFileId = documentArchiveMessageAttachment.DocumentArchiveFileId,
            FileCategory = FileCategoryEnum.MessageAttachment
        });
    }

    public async Task<MessageAttachmentDto> CreateUploadedAttachment(MessageUploadedAttachmentDto uploadedAttachment)
    {
        if (uploadedAttachment == null)
        {
            throw new ArgumentNullException(nameof(uploadedAttachment));
        }

        global::DocumentArchive.Abstractions.IDocumentArchive documentArchive = await this.fileCategoryDocumentArchiveFactory.Create(FileCategoryEnum.MessageAttachment);

        // The using statement disposes the caller's stream once the file is saved, so callers must
        // not reuse FileStream afterwards.
        using (global::System.IO.MemoryStream memoryStream = uploadedAttachment.FileStream)
        {
            // ToArray copies the stream's whole contents whatever its current position, so the
            // stream need not be rewound first.
            FileOperationResultDto fileSavingResult = await documentArchive.SaveFile(new SaveFileDto()
            {
                Content = memoryStream.ToArray(),
                MimeType = uploadedAttachment.MimeType,
                Name = uploadedAttachment.Name,
                MissionId = uploadedAttachment.MissionId
            });

            var messageAttachmentDto = new MessageAttachmentDto()
            {
                Name = uploadedAttachment.Name,
                DocumentArchiveFileId = fileSavingResult.FileId,
                FileCategory = FileCategoryEnum.MessageAttachment
            };

            return messageAttachmentDto;
        }
    }
}
