/*
 * Maps one mission resource into the small entry listed under an organogram area. Values that
 * depend on the optional Resource navigation fall back to empty or null when it is missing.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using System;

namespace DomainServices.Dto.Mission.Organogram
{
    public class GetOrganogramItemResourceDto
    {
        public Guid ResourceId { get; set; }
        public Guid? SymbolId { get; set; }
        public string Name { get; set; }
        public string ResourceType { get; set; }
        public bool IsOrganogramLeadingResource { get; set; }
        public ResourceMissionStatusEnum ResourceMissionStatusEnum { get; set; }
        public FMSResourceStatusEnum? FMSResourceStatus { get; set; }

        public ResourceServicesEnum? ServiceType { get; set; }

		public GetOrganogramItemResourceDto(MissionResource missionResource)
        {
            ResourceId = missionResource.ResourceId;
            SymbolId = missionResource.SymbolId;
            Name = missionResource.Name;
            // Becomes an empty string when either Resource or its ResourceType is missing, so this
            // property is never null.
            ResourceType = missionResource.Resource?.ResourceType?.Type ?? string.Empty;
            IsOrganogramLeadingResource = missionResource.IsOrganogramAreaLeadingResource;
            FMSResourceStatus = missionResource.InMissionFMSStatusEnum;
            ResourceMissionStatusEnum = missionResource.ResourceMissionStatusEnum;
            // Stays null when the Resource navigation is not loaded.
            ServiceType = missionResource.Resource?.ServiceType;
        }
    }
}
