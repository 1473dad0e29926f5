/*
 * Read model of one mission resource shown in organogram data, built from a MissionResource. The
 * entity constructor leaves Staff and ResourceCount unset.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Mission.Resources;
using System;

namespace DomainServices.Contracts.Mission.Organogram
{
    public class GetOrganogramDataResourceContract
    {
        public Guid ResourceId { get; set; }
        public Guid? SymbolId { get; set; }
        public string Name { get; set; }
        public string ResourceType { get; set; }
        public string? RadioChannel { get; set; }
        public string? ResourceCount { get; set; }
        public ResourceStaffContract Staff { get; set; }
        public bool IsOrganogramLeadingResource { get; set; }
        public ResourceWorkingStatusResourceContract WorkingResourceStatus { get; set; }
        public FMSResourceStatusResourceContract FMSResourceStatus { get; set; }

        public GetOrganogramDataResourceContract()
        {
        }

        public GetOrganogramDataResourceContract(MissionResource resource)
        {
            ResourceId = resource.Id;
            SymbolId = resource.SymbolId;
            Name = resource.Name;
            // Falls back to an empty string when the resource or its type is missing, so this
            // constructor never leaves ResourceType null.
            ResourceType = resource.Resource?.ResourceType?.Type ?? string.Empty;
            IsOrganogramLeadingResource = resource.IsOrganogramAreaLeadingResource ;
            WorkingResourceStatus = new ResourceWorkingStatusResourceContract(resource.ResourceWorkingStatusEnum);
            // The FMS status stays null when the resource has none in the mission, while the
            // working status is always wrapped.
            FMSResourceStatus = resource.InMissionFMSStatusEnum is null ? null : new FMSResourceStatusResourceContract(resource.InMissionFMSStatusEnum.Value);
            // RadioChannel is null when no channel is linked.
            RadioChannel = resource?.RadioChannel?.Name;
        }
    }
}
