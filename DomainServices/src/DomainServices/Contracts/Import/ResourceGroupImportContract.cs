/*
 * Import form of a resource group template. The entity constructor first lets the base copy the
 * template. It then adds names for the department, radio channel, symbol, resource type and
 * district, and picks the group leader. Next it builds name-based member entries and clears device
 * ids. Last, it copies the template's foreign key ids, so ids and names both stay set.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Resources.ResourcesGroups;

namespace DomainServices.Contracts.Import
{
    public class ResourceGroupImportContract : AddEditResourceGroupFormInputContract
    {
        public ResourceGroupImportContract()
        { }

        public ResourceGroupImportContract(ResourceGroupTemplate resourceGroupTemplate)
            : base(resourceGroupTemplate)
        {
            // The leader is the first member flagged IsGroupLeadingResource; with none flagged,
            // both GroupLeaderId and GroupLeader end up null. Example: members A (not leading) and
            // B (leading) give B's ResourceId.
            var groupLeader = resourceGroupTemplate.ResourceGroupTemplateMembers
                .Where(s => s.IsGroupLeadingResource)
                .FirstOrDefault();

            DepartmentStationName = resourceGroupTemplate.Department?.Name;
            RadioChannelName = resourceGroupTemplate.RadioChannel?.Name;
            SymbolName = resourceGroupTemplate.Symbol?.SymbolName;
            ResourceTypeName = resourceGroupTemplate.ResourceType?.Type;
            DistrictName = resourceGroupTemplate.District?.Name;
            GroupLeaderId = groupLeader?.ResourceId;
            GroupLeader = groupLeader is null ? null : new ResourceGroupMemberImportContract()
            {
                ResourceId = groupLeader.ResourceId,
                Name = groupLeader.Resource.Name,
                ResourceService = groupLeader.Resource.ServiceType,
                ResourceTypeName = groupLeader.Resource.ResourceType?.Type
            };
            // InputMembers identify members by name, resource type name and service, and the list
            // is null when the template has no member collection.
            InputMembers = resourceGroupTemplate.ResourceGroupTemplateMembers?.Select(s => new ResourceGroupMemberImportContract()
            {
                Name = s.Resource?.Name,
                ResourceTypeName = s.Resource?.ResourceType?.Type,
                ResourceService = s.Resource.ServiceType,
            }).ToList();

            // Devices come from the base constructor; clearing Id and ResourceId leaves each
            // device entry without ids.
            if (Devices is not null)
            {
                foreach (var resourceDevice in Devices)
                {
                    resourceDevice.Id = null;
                    resourceDevice.ResourceId = null;
                }
            }

            ResourceTypeId = resourceGroupTemplate.ResourceTypeId;
            RadioChannelId = resourceGroupTemplate.RadioChannelId;
            SymbolId = resourceGroupTemplate.SymbolId;
            DistrictId = resourceGroupTemplate.DistrictId;
            DepartmentStationId = resourceGroupTemplate.DepartmentId;
            // Members holds the template member record ids, not the resource ids.
            Members = resourceGroupTemplate.ResourceGroupTemplateMembers?.Select(x => x.Id).ToList();
        }

        public string? DepartmentStationName { get; set; }

        public string? RadioChannelName { get; set; }

        public string? ResourceTypeName { get; set; }

        public string? SymbolName { get; set; }

        public string? DistrictName { get; set; }

        public List<ResourceGroupMemberImportContract>? InputMembers { get; set; }

        public ResourceGroupMemberImportContract? GroupLeader { get; set; }
    }

    public class ResourceGroupMemberImportContract
    {
        public Guid ResourceId { get; set; }

        public string? Name { get; set; }

        public ResourceServicesEnum ResourceService { get; set; }

        public string? ResourceTypeName { get; set; }
    }
}
