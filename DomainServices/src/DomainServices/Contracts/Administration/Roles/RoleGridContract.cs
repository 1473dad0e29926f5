/*
 * Projects a Role onto one grid row. It copies the basic columns and reduces the stored function
 * value to a translation key naming the role's kind.
 */
using Common.Roles;
using DomainModel.Entitites;

namespace DomainServices.Contracts.Administration.Roles;

public class RoleGridContract
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public string? ShortDescription { get; set; }
    public string? OutboxEmail { get; set; }
    public bool Deactivated { get; set; }
    public string? RoleType { get; set; }

    public RoleGridContract(Role role)
    {
        Id = role.Id;
        Name = role.Name;
        ShortDescription = role.ShortDescription;
        Deactivated = role.Deactivated;
        OutboxEmail = role.OutboxEmail;
        RoleType = GetRoleType(role.Functions);
    }

    /// <summary>
    /// Checks the kinds in a fixed priority order: internal, external, external via email,
    /// Dorbevex, resource. The first match wins, so a role with both the internal and resource
    /// flags shows the internal key. An empty string is returned when no kind flag is set.
    /// </summary>
    private string GetRoleType(RoleFunctionEnum functions)
    {
        RoleFunctions roleFunctions = new RoleFunctions(functions);

        if (roleFunctions.InternalRole)
        {
            return $"RoleDetailView_CheckBoxInternalRole";
        }

        if (roleFunctions.ExternalRole)
        {
            return $"RoleDetailView_CheckBoxExternalRole";
        }

        if (roleFunctions.ExternalUserViaEmailRole)
        {
            return $"RoleDetailView_CheckBoxExternalUserViaEmailRole";
        }

        if (roleFunctions.DorbevexRole)
        {
            return $"RoleForm_FunctionDorbevexRole";
        }

        if (roleFunctions.ResourceRole)
        {
            return $"RoleForm_FunctionResourceRole";
        }

        return string.Empty;
    }
}
