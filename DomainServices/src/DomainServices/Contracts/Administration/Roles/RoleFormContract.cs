/*
 * Gathers what a role form needs: the role, its rights, the department tree and selections, Active
 * Directory groups, resource types, colors and role functions. Functions is get-only and is
 * created by both constructors. Properties with internal setters can only be assigned from inside
 * this assembly.
 */
using Common;
using Common.Enums;
using Common.Enums.EntityEnums;
using Common.Roles;
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.Common;
using DomainServices.Dto.Security.ActiveDirectory;

namespace DomainServices.Contracts.Administration.Roles;

public class RoleFormContract
{
    public RoleContract? Role { get; set; }
    public RoleRightsContract? RoleRights { get; set; }
    public List<DepartmentsContract>? Departments { get; set; }
    public List<Guid>? DepartmentIdAll { get; set; }

    public RoleFunctionsFormContract Functions { get; }

    public List<Guid>? RoleDepartmentIds { get; set; }

    public IList<ActiveDirectoryGroupInfoDto>? AvailableActiveDirectoryGroups { get; internal set; }

    public List<ActiveDirectoryGroupInfoDto>? CurrentActiveDirectoryGroups { get; internal set; }

    public List<ResourceTypeContract>? ResourceTypes { get; internal set; }

    public List<Guid>? SelectedResourceTypeIds { get; internal set; }

    public List<BasicColorEnumContract> Colors { get; set; }

    public List<EnumContract<EmailSecureSocketOptionEnum>> EmailSecureSocketOptions { get; set; }

    /// <summary>
    /// The parameterless constructor creates only an empty Functions object and leaves Colors
    /// unset, so Colors stays null.
    /// </summary>
    public RoleFormContract()
    {
        Functions = new RoleFunctionsFormContract();
    }

    /// <summary>
    /// Fills Colors with one entry per BasicColorEnum value and copies the role function flags and
    /// values into a new form object.
    /// </summary>
    public RoleFormContract(RoleFunctions functions)
    {
        Colors = EnumHelper.GetEnumValues<BasicColorEnum>()
            .Select(p => new BasicColorEnumContract(p))
            .ToList();

        Functions = new RoleFunctionsFormContract()
        {
            ExternalRole = functions.ExternalRole,
            InternalRole = functions.InternalRole,
            IsResourceRole = functions.ResourceRole,
            ExternalUserViaEmailRole = functions.ExternalUserViaEmailRole,
            DorbevexRole = functions.DorbevexRole,
            Values = functions.Values
        };
    }
}
