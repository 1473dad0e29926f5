/*
 * Adds area overview and sub-level flags to the common module permissions.
 */
namespace DomainServices.Contracts.Security.Permissions;

public class OrganogramModulePermissionsContract : ModulePermissionsContract
{
    public bool IsAreaOverviewEnabled { get; set; }

    public bool AreSubLevelsEnabled { get; set; }
}
