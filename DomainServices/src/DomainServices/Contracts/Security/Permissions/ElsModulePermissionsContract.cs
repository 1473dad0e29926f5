/*
 * Adds take-over and heatmap flags to the common module permissions.
 */
namespace DomainServices.Contracts.Security.Permissions;

public class ElsModulePermissionsContract : ModulePermissionsContract
{
    public bool CanTakeOver { get; set; }

    public bool IsHeatmapEnabled { get; set; }
}
