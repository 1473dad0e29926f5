/*
 * Common read, write, delete and print rights for one module; IsObjectManagementManager can be set
 * only from inside this assembly.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Security.Permissions;

public class ModulePermissionsContract
{
    public bool CanRead { get; set; }

    public bool CanDelete { get; set; }

    public bool CanWrite { get; set; }

    public bool CanPrint { get; set; }

    public ModulesEnum Module { get; set; }

    public bool IsObjectManagementManager { get; internal set; }
}
