using System;

using Common.Enums.EntityEnums;

namespace DomainServices.Dto.Missions
{
    /// <summary>
    /// DTO for add and edit victims
    /// </summary>
    public class AddEditVictimsDto
    {
        /// <summary>
        /// Add edit victim unique id
        /// </summary>
        public Guid? Id { get; set; }
        /// <summary>
        /// Danger value
        /// </summary>
        public int? DangerValue { get; set; }
        /// <summary>
        /// Victim triage enum
        /// </summary>
        public VictimTriageEnum TriageEnum { get; set; }
        /// <summary>
        /// Optional sector for the victim.
        /// </summary>
        public Guid? SectorId { get; set; }
    }
}
