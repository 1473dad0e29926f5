/*
 * Adds lock, unlock, share, export and import rights to the common module permissions.
 */
namespace DomainServices.Contracts.Security.Permissions;

public class MissionModulePermissionsContract : ModulePermissionsContract
{
    public bool CanLock { get; set; }

    public bool CanShare { get; set; }

    public bool CanUnlock { get; set; }

    public bool CanExport { get; set; }

    public bool CanImport { get; set; }
}
