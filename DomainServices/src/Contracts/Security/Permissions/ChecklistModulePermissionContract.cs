/*
 * Checklist module permissions, adding an add right to the base module rights.
 */
using DomainServices.Contracts.Security.Permissions;

namespace Contracts.Security.Permissions;

public class ChecklistModulePermissionContract : ModulePermissionsContract
{
    public bool CanAdd { get; set; }
}
