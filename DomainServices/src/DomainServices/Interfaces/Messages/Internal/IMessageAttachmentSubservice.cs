/*
 * Contract with three async factories, each turning an attachment input DTO into a
 * MessageAttachmentDto.
 */
using DomainServices.Dto.Messages;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Messages.Internal
{
    public interface IMessageAttachmentSubservice
    {
        Task<MessageAttachmentDto> CreateUploadedAttachment(MessageUploadedAttachmentDto uploadedAttachment);

        /// <summary>
        /// This method and the next one take the same MessageDocumentArchiveAttachmentDto type, so
        /// only the method name tells the two apart.
        /// </summary>
        Task<MessageAttachmentDto> CreateDocumentArchiveAttachment(MessageDocumentArchiveAttachmentDto documentArchiveAttachment);

        Task<MessageAttachmentDto> CreateDocumentArchiveMessageAttachment(MessageDocumentArchiveAttachmentDto documentArchiveMessageAttachment);
    }
}
