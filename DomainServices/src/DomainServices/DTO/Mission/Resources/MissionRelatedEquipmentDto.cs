/*
 * Describes one equipment item requested for a mission, with its quantity and unit. It also lists,
 * per mission resource, which resources can supply it and how much each has supplied.
 */
using System;
using System.Collections.Generic;

namespace DomainServices.Dto.Mission.Resources
{
    public class MissionRelatedEquipmentDto
    {
        public Guid EquipmentId { get; set; }
        public Guid MissionEquipmentId { get; set; }
        public string Abbreviation { get; set; }
        public string Name { get; set; }
        public decimal Requested { get; set; }
        public List<MissionRelatedEquipmentFromResourcesDto> FromResources { get; set; }
        public string UnitOfMeasure { get; set; }
        public bool IsParentMission { get; set; }

        public MissionRelatedEquipmentDto() { }
    }

    public class MissionRelatedEquipmentFromResourcesDto
    {
        public string ResourceName { get; set; }
        public bool IsParentMission { get; set; }
        public Guid MissionResourceId { get; set; }
        public Guid MissionEquipmentResourceId { get; set; }
        public bool IsSelected { get; set; }
        /// <summary>
        /// Nullable, so a resource that has supplied nothing yet can be told apart from one that
        /// supplied zero.
        /// </summary>
        public decimal? Supplied { get; set; }

        public string Abbreviation { get; set; }

        public MissionRelatedEquipmentFromResourcesDto() { }
    }
}
