/*
 * Links an archived document, by id and file category, to a simulation message. Unlike the
 * planned-message attachment it has no name, and its message foreign key is not hidden from JSON.
 */
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations.Schema;
// (USINGS_END)


namespace DomainModel.Entitites.Messages
{
    /// <summary>
    /// Attachment of simulation message.
    /// </summary>
    [Table("SimulationMessageAttachment")]
    public class SimulationMessageAttachment : SitedEntity
    {
        public FileCategoryEnum FileCategory { get; set; }

        public Guid DocumentArchiveFileId { get; set; }

        public Guid SimulationMessageId { get; set; }

        [JsonIgnore]
        public SimulationMessage SimulationMessage { get; set; }
    }
}
