/*
 * Adds filter read, write and delete rights, and the right to pause the overview, to the common
 * module permissions.
 */
namespace DomainServices.Contracts.Security.Permissions;

public class ModuleWithFilterPermissionsContract : ModulePermissionsContract
{
    public bool CanFilterRead { get; set; }

    public bool CanFilterWrite { get; set; }

    public bool CanFilterDelete { get; set; }

    public bool CanPauseOverview { get; set; }
}
