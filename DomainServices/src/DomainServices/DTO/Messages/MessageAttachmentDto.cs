/*
 * Describes a message attachment that points to a file in the document archive, with a name and
 * category.
 */
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Interfaces;

namespace DomainServices.Dto.Messages
{
    public class MessageAttachmentDto
    {
        public string? Name { get; set; }

        public FileCategoryEnum FileCategory { get; set; }

        public Guid DocumentArchiveFileId { get; set; }

        /// <summary>
        /// Creates a new entity and copies Name, FileCategory and DocumentArchiveFileId onto it.
        /// </summary>
        public TEntity ToEntity<TEntity>() where TEntity : class, IMessageAttachmentEntity, new()
        {
            TEntity entity = new();

            entity.Name = Name;
            entity.FileCategory = FileCategory;
            entity.DocumentArchiveFileId = DocumentArchiveFileId;

            return entity;
        }
    }
}
