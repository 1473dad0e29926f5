/*
 * Contract that takes message attachment entities and asynchronously returns file metadata keyed
 * by FileCategoryEnum, each category mapping to a sequence of FileMetadataDto.
 */
using Common.Enums.EntityEnums;
using DocumentArchive.Abstractions.Dtos;
using DomainModel.Common.Entities.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Messages.Internal
{
    public interface IMessageAttachmentEntityService
    {
        Task<IDictionary<FileCategoryEnum, IEnumerable<FileMetadataDto>>> GetFilesMetadata(IEnumerable<IMessageAttachmentEntity> messageAttachmentEntities);
    }
}
