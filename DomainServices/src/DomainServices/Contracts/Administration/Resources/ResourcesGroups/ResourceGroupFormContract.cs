/*
 * Builds the edit view of a resource group from a template, its member contracts and its device
 * contracts, resolving the group leader's id from the members.
 */
using Common.Enums.EntityEnums;

using DomainModel;
using DomainModel.Entitites;

namespace DomainServices.Contracts.Administration.Resources.ResourcesGroups
{
    public class ResourceGroupFormContract : ResourceGroupContractBase
    {
        public List<ResourceGroupTemplateMemberContract> Members { get; set; }
        public Guid GroupLeader { get; set; }
        public List<Guid> AdministrativeDepartmentStations { get; set; }
        /// <summary>
        /// Not set by the constructor.
        /// </summary>
        public AdministrativeEntityCreateInformationContract resourceCreateInformationContract { get; set; }

        public ResourceGroupFormContract(ResourceGroupTemplate resourceGroup, IEnumerable<ResourceGroupTemplateMemberContract> members, IEnumerable<DomainServices.Contracts.Administration.Resources.ResourceDevices.ResourceDeviceContract> devices) : base(resourceGroup, devices)
        {
            Members = members.ToList();
            // SingleOrDefault throws InvalidOperationException when more than one member is
            // flagged as leading. With none flagged, GroupLeader becomes the default Guid.
            var groupLeader = Members.SingleOrDefault(x => x.IsGroupLeadingResource);
            GroupLeader = groupLeader?.ResourceId ?? default;
            // Null when the template's AdministrativeDepartmentStations collection is null.
            AdministrativeDepartmentStations = resourceGroup.AdministrativeDepartmentStations?.Select(x => x.AdministrativeDepartmentStationId).ToList();
        }
    }
}
