/*
 * Maps an attachment row that links a message to a document archive file by id. Name is required,
 * so an object initializer must set it, and FileCategory defaults to 1.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BraneMex.CXMobile.Services.Models
{
    [Table("MessageAttachment")]
    public class MessageAttachment : SitedEntity
    {
        [Required]
        public required string Name { get; set; }
        public Guid DocumentArchiveFileId { get; set; }
        public Guid MessageId { get; set; }

        [StringLength(250)]
        public string? ExternalId { get; set; }
        public int FileCategory { get; set; } = 1;
    }
}
