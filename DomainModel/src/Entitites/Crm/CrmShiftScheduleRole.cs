using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites.General;
using System.ComponentModel.DataAnnotations.Schema;
// (USINGS_END)

namespace DomainModel.Entitites.Crm
{
    /// <summary>
    /// Role that is used in the <see cref="CrmShiftSchedule"/> list for filling in the shift calendar in the CommandX.Crm.
    /// </summary>
    [Table("CrmShiftScheduleRole")]
    public class CrmShiftScheduleRole : SitedEntity
    {
        /// <summary>
        /// Plain link pairing a schedule with a role. Neither navigation property is hidden from
        /// JSON or cloning.
        /// </summary>
        public Guid CrmShiftScheduleId { get; set; }
        public CrmShiftSchedule CrmShiftSchedule { get; set; }
        
        /// <summary>
        /// Reference to a role needed to be filled in the CRM calendar.
        /// </summary>
        public Guid RoleId { get; set; }
        public Role Role { get; set; }
    }
}
