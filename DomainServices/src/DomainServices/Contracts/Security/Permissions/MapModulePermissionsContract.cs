/*
 * Adds map take-over and map view flags to the common module permissions.
 */
namespace DomainServices.Contracts.Security.Permissions;

public class MapModulePermissionsContract : ModulePermissionsContract
{
    public bool CanTakeOverMap { get; set; }

    public bool CanViewMap { get; set; }
}
