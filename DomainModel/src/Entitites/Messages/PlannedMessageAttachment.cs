/*
 * Stores one named attachment of a planned message. It points to an archived document by id and
 * carries a file category. The link to the parent message is kept out of Newtonsoft JSON output.
 */
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
// (USINGS_END)


namespace DomainModel.Entitites.Messages
{
    /// <summary>
    /// Attachment of P-message.
    /// </summary>
    [Table("PlannedMessageAttachment")]
    public class PlannedMessageAttachment : SitedEntity, IMessageAttachmentEntity
    {
        [Required]
        public string Name { get; set; }
        public FileCategoryEnum FileCategory { get; set; }
        public Guid DocumentArchiveFileId { get; set; }

        /// <summary>
        /// Foreign key to the message whose Attachments collection holds this row.
        /// </summary>
        [JsonIgnore]
        public Guid PlannedMessageId { get; set; }

        [JsonIgnore]
        public PlannedMessage PlannedMessage { get; set; }
    }
}
