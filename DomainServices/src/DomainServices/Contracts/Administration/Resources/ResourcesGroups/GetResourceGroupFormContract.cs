/*
 * Gathers everything a resource group edit form needs into one payload: the group itself plus
 * option lists for service types, resource types, radio channels, stations, department stations,
 * selectable resources, communication devices and administrative departments. Only ResourceTypes
 * has an internal setter, so only code in the same assembly can assign it.
 */
using Common.Enums;
using Common.Enums.EntityEnums;

using DomainServices.Contracts.Administration.CommunicationDevices;
using DomainServices.Contracts.Administration.RadioChannels;
using DomainServices.Contracts.Administration.Roles;
using DomainServices.Contracts.Common;

namespace DomainServices.Contracts.Administration.Resources.ResourcesGroups
{
    public class GetResourceGroupFormContract
    {
        public List<EnumContract<ResourceServicesEnum>> ServiceTypes { get; set; }
        public ResourceGroupFormContract Group { get; set; }
        public List<ResourceTypeContract> ResourceTypes { get; internal set; }
        public List<GetCompactRadioChannelContract> RadioChannels { get; set; }
        public List<AbbreviatedNamedItemContract> Stations { get; set; }
        public List<AbbreviatedNamedItemContract> DepartmentStations { get; set; }
        public List<SelectableResource> Resources { get; set; }
        public List<CommunicationDeviceContract> CommunicationDevices { get; set; }
        public List<DepartmentsContract> AdministrativeDepartmentStations { get; set; }
    }
}
