/*
 * Adds separate shift read and write rights, and timeline read, write and print rights, to the
 * common module permissions.
 */
namespace DomainServices.Contracts.Security.Permissions;

public class ModuleCrmPermissionsContract : ModulePermissionsContract
{
    public bool CanShiftRead { get; set; }

    public bool CanShiftWrite { get; set; }

    public bool CanTimelineRead { get; set; }

    public bool CanTimelineWrite { get; set; }

    public bool CanTimelinePrint { get; set; }
}
