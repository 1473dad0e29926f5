using Common.Attributes;
using DomainModel.Common.Entities.Abstractions;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;
// (USINGS_END)


namespace DomainModel.Entitites.Crm
{
    /// <summary>
    /// Definition of a shift, which can be filled in CommandX.Crm. Describes the number and type of people
    /// needed during each shift.
    /// </summary>
    [Table("CrmShiftDefinition")]
    public class CrmShiftDefinition : SitedEntity
    {
        /// <summary>
        /// Owning schedule; its navigation property is skipped by the template and takeover clone
        /// operations.
        /// </summary>
        public Guid CrmShiftScheduleId { get; set; }

        [JsonIgnore]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        public CrmShiftSchedule CrmShiftSchedule { get; set; }
        
        /// <summary>
        /// Date, when the definition needs to be fulfilled.
        /// </summary>
        public DateTime StartDate { get; set; }
        
        /// <summary>
        /// If not set, shift takes 8 hours from the beggining (StartDate). Otherwise, the end date.
        /// </summary>
        public DateTime? EndDate { get; set; }
        
        /// <summary>
        /// Name used for filling in the calendar in the Crm system.
        /// </summary>
        public string Name { get; set; } = "Schicht";

        /// <summary>
        /// Entries are left out of JSON and out of template and takeover cloning, so a copied
        /// definition starts with the empty list created here.
        /// </summary>
        [JsonIgnore]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        public List<CrmShiftScheduleEntry> CrmShiftScheduleEntries { get; set; } = new();
    }
}
