/*
 * Describes one member of a resource group template. The entity constructor copies only the leader
 * flag and ResourceId. Devices, radio data and the four nominal counts keep their defaults until
 * set elsewhere, and the counts' internal setters limit that to code in the same assembly.
 */
using DomainModel.Entitites;

using DomainServices.Contracts.Administration.Resources.ResourceDevices;

namespace DomainServices.Contracts.Administration.Resources.ResourcesGroups
{
    public class ResourceGroupTemplateMemberContract
    {
        public bool IsGroupLeadingResource { get; set; }
        public List<ResourceDeviceContract> Devices { get; set; }
        public string RadioCall { get; set; }
        public Guid? RadioChannelId { get; set; }
        public Guid ResourceId { get; set; }
        public int NominalScbaCount { get; internal set; }
        public int NominalStaffCount { get; internal set; }
        public int NominalResourceLeaderCount { get; internal set; }
        public int NominalGroupLeaderCount { get; internal set; }

        public ResourceGroupTemplateMemberContract() { }

        public ResourceGroupTemplateMemberContract(ResourceGroupTemplateMember member)
        {
            IsGroupLeadingResource = member.IsGroupLeadingResource;
            ResourceId = member.ResourceId;
        }
    }
}
