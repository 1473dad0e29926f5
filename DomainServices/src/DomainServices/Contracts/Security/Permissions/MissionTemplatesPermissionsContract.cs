/*
 * Adds import, export and share rights to the common module permissions.
 */
namespace DomainServices.Contracts.Security.Permissions;

public class MissionTemplatesPermissionsContract : ModulePermissionsContract
{
    public bool CanImport { get; set; }

    public bool CanExport { get; set; }

    public bool CanShare { get; set; }
}
