/*
 * Names an archived file and its category for attaching to a message.
 */
namespace DomainServices.Dto.Messages
{
    public class LandmarkObjectManagerTaskAttachmentDto
    {
        public global::Common.Enums.EntityEnums.FileCategoryEnum DocumentArchiveFileCategory { get; set; }

        public Guid DocumentArchiveFileId { get; set; }

        /// <summary>
        /// Builds any attachment entity type, setting only FileCategory and DocumentArchiveFileId;
        /// Name keeps the entity's own default.
        /// </summary>
        public TEntity ToEntity<TEntity>() where TEntity : class, DomainModel.Common.Entities.Interfaces.IMessageAttachmentEntity, new()
        {
            TEntity entity = new();

            entity.FileCategory = DocumentArchiveFileCategory;
            entity.DocumentArchiveFileId = DocumentArchiveFileId;

            return entity;
        }
    }
}
