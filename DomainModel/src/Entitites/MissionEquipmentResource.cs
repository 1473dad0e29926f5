/*
 * Site-scoped link between a mission equipment and a mission resource, both required through
 * non-nullable keys, with a selection flag and a nullable DeleteDate.
 */
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Entitites
{
    public class MissionEquipmentResource : SitedEntity
    {
        public MissionEquipment MissionEquipment { get; set; }
        public Guid MissionEquipmentId { get; set; }

        public MissionResource MissionResource { get; set; }
        public Guid MissionResourceId { get; set; }

        /// <summary>
        /// User has selected this resource, but is still not assigned
        /// </summary>
        public bool IsSelected { get; set; }

        public DateTime? DeleteDate { get; set; }
    }
}
