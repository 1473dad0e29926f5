/*
 * Bundles one resource's read model with the lookup lists a resource form offers for selection,
 * from service types and symbols to radio channels, stations, stream types and districts. It holds
 * no logic; whoever builds it fills the lists.
 */
using DomainServices.Contracts.Administration.RadioChannels;
using DomainServices.Contracts.Administration.Resources.ResourceDevices;
using DomainServices.Contracts.Administration.VideoStreamUrls;
using DomainServices.Contracts.Administration.CommunicationDevices;
using DomainServices.Contracts.Administration.Roles;
using DomainServices.Contracts.Common;
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Administration.Resources
{
    public class GetResourceFormContract
    {
        public List<EnumContract<ResourceServicesEnum>> ServiceTypes { get; set; }
        public List<SymbolContract> Symbols { get; set; }
        public GetResourceContract Resource { get; set; }
        public List<SpecialEquipmentContract> SpecialEquipments { get; set; }
        /// <summary>
        /// ResourceTypes, StreamTypes and VideoStreamUrls have internal setters, so only code in
        /// this assembly can assign them.
        /// </summary>
        public List<ResourceTypeContract> ResourceTypes { get; internal set; }
        public List<GetCompactRadioChannelContract> RadioChannels { get; set; }
        public List<AbbreviatedNamedItemContract> Stations { get; set; }
        public List<AbbreviatedNamedItemContract> DepartmentStations { get; set; }
        public List<CommunicationDeviceContract> CommunicationDevices { get; set; }
        public List<EnumContract<ResourceStreamTypeEnum>> StreamTypes { get; internal set; }
        public List<VideoStreamUrlContract> VideoStreamUrls { get; internal set; }
        public List<BaseEntityContract> Districts { get; set; }
        public List<AwareMappingContract> AwareMappings { get; set; }
        public List<DepartmentsContract> AdministrativeDepartmentStations { get; set; }
    }
}
