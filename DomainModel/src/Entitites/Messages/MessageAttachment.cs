/*
 * Stores one file attached to a message: a required display name, a file category and the id of
 * the archived document, held only as a Guid with no navigation. MessageId is not nullable, so
 * every attachment must carry a message id.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using Newtonsoft.Json;

namespace DomainModel.Entitites.Messages
{
    [Table("MessageAttachment")]
    public class MessageAttachment : SitedEntity, IMessageAttachmentEntity, IExternalIdEntity
    {
        [Required]
        public string Name { get; set; }
        public FileCategoryEnum FileCategory { get; set; }
        public Guid DocumentArchiveFileId { get; set; }

        [JsonIgnore]
        public Guid MessageId { get; set; }

        [JsonIgnore]
        public Message Message { get; set; }
        [StringLength(250)]
        public string ExternalId { get; set; }
    }
}
