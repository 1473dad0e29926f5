using Common.Attributes;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites.General;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;
// (USINGS_END)


namespace DomainModel.Entitites.Crm
{
    /// <summary>
    /// Entry with a role that needs to be taken care off for the shift in the CRM.
    /// </summary>
    [Table("CrmShiftScheduleEntry")]
    public class CrmShiftScheduleEntry : SitedEntity
    {
        /// <summary>
        /// Reference to the shift definition which pair of role and info this class defines.
        /// </summary>
        public Guid CrmShiftDefinitionId { get; set; }

        /// <summary>
        /// Excluded from cloning, so a cloned entry keeps only the ids and Info.
        /// </summary>
        [JsonIgnore]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        public CrmShiftDefinition CrmShiftDefinition { get; set; }
        
        /// <summary>
        /// Reference to a role needed to be filled in the CRM calendar.
        /// </summary>
        public Guid RoleId { get; set; }

        /// <summary>
        /// The role navigation is not cloned or serialized; only RoleId carries over.
        /// </summary>
        [JsonIgnore]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        public Role Role { get; set; }
        
        /// <summary>
        /// Name of the person, who needs to fill in the role designed.
        /// </summary>
        public string Info { get; set; } = "";
    }
}
