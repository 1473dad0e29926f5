/*
 * Role import form that swaps the department and resource type id lists for name lists.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Roles;

namespace DomainServices.Contracts.Import
{
    /// <summary>
    /// Used for validating the excel data (import => excel => db).
    /// </summary>
    public class RoleImportContract : RoleFormInputContract
    {
        public RoleImportContract()
        { }

        public RoleImportContract(Role role) : base(role)
        {
            RoleDepartmentIds = null;
            ResourceTypeIds = null;

            // A role department without a DepartmentStation adds a null name, and
            // ResourceTypeNames becomes null when RoleResourceTypes is null.
            RoleDepartmentNames = role.RoleDepartmentStations.Select(s => s.DepartmentStation?.Name).ToList();
            ResourceTypeNames = role.RoleResourceTypes?.Select(x => x.ResourceType.Type).ToList();
        }

        public List<string> RoleDepartmentNames { get; set; }

        public List<string?> ResourceTypeNames { get; set; }
    }
}
