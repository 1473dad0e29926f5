using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Entitites
{
    /// <summary>
    /// Equipment requested for a mission, with the requested and supplied counts kept as decimals.
    /// </summary>
    [Table("MissionEquipment")]
    public class MissionEquipment : SitedEntity
    {   
        /// <summary>
        ///The aggregate count of resources, that are assigned to each equipment of the mission.  
        ///Sum of MissionEquipmentResource.Assigned for all MissionEquipmentResource of this MissionEquipment
        /// </summary>
        public decimal Supplied { get; set; }

        /// <summary>
        /// Number of resources, requested by the user, to be assigned to each equipment of the mission.  
        /// Could be equal or greater than the number of actual assigned resources  
        /// </summary>
        public decimal Requested { get; set; }

        /// <summary>
        /// Links to the mission resources assigned to or selected for this equipment.
        /// </summary>
        public List<MissionEquipmentResource> MissionEquipmentResources { get; set; }

        public SpecialEquipment Equipment { get; set; }
        public Guid EquipmentId { get; set; }

        public Guid MissionId { get; set; }
        public Mission Mission { get; set; }

        /// <summary>
        /// Set when the row is soft-deleted; it has no DeletedFlag attribute, unlike
        /// ExtendedProperty.
        /// </summary>
        public DateTime? DeleteDate { get; set; }
    }
}
