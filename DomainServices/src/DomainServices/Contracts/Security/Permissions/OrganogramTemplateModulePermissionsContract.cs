/*
 * Stands alone instead of extending the common module permissions, offering use, write and delete
 * rights for a module.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Security.Permissions;

public class OrganogramTemplateModulePermissionsContract
{
    public bool CanUse { get; set; }

    public bool CanWrite { get; set; }

    public bool CanDelete { get; set; }

    public ModulesEnum Module { get; set; }
}
