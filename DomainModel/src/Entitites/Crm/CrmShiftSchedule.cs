using Common.Attributes;
using DomainModel.Common.Entities.Abstractions;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;
// (USINGS_END)


namespace DomainModel.Entitites.Crm
{
    /// <summary>
    /// Table containing people, who are needed for filling in the shift calendar in the CommandX.Crm.
    /// </summary>
    [Table("CrmShiftSchedule")]
    public class CrmShiftSchedule : SitedEntity
    {
        /// <summary>
        /// The mission which main is the one we are filling in the shift calendar for in the CommandX.Crm.
        /// </summary>
        public Guid MissionId { get; set; }
        
        /// <summary>
        /// No JsonIgnore here, unlike the definitions collection, so the mission navigation is
        /// serialized when it is loaded.
        /// </summary>
        public Mission Mission { get; set; }
        
        /// <summary>
        /// The department's id which main mission is the one we are filling in the shift calendar for in the CommandX.Crm.
        /// </summary>
        public Guid DepartmentId { get; set; }
        
        /// <summary>
        /// Table of CRM shift (table of people, who will be on duty for certain time).
        /// </summary>
        [JsonIgnore]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        public List<CrmShiftDefinition> CrmShiftDefinitions { get; set; } = new();
    }
}
