/*
 * Data for a resource type form. The constructor fills the service type options from EnumHelper's
 * visible enum values and stores the given role list. ResourceType and IsUsed are left for the
 * caller to set.
 */
using Common;
using DomainServices.Contracts.Common;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Administration.Resources.ResourceTypes
{
    public class ResourceTypeFormContract
    {
        public List<ServiceTypeContract> ServiceTypes { get; set; }
        public ResourceTypeGridContract ResourceType { get; set; }
        public List<ResourceTypeRoleContract> ResourceRoles { get; set; }
        public bool IsUsed { get; set; }

        public ResourceTypeFormContract(List<ResourceTypeRoleContract> resourceRoles)
        {
            ServiceTypes = EnumHelper.GetVisibleEnumValues<ResourceServicesEnum>().Select(type => new ServiceTypeContract(type)).ToList();
            ResourceRoles = resourceRoles;
        }
    }
}
