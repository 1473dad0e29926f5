/*
 * Holds add or edit form data for the hydrants layer, with the name defaulting to Hydrants and the
 * type to ArcGISOnline, plus optional URL, file, visibility and layer type strings.
 */
using Common.Enums.EntityEnums;
using Common.Enums;

namespace DomainServices.Contracts.Administration.Hydrants;

public class AddEditHydrantsLayerContract
{
    public Guid? Id { get; set; }
    public string? Name { get; set; } = "Hydrants";
    /// <summary>
    /// This is get-only, so every instance reports the Hydrants layer type.
    /// </summary>
    public PredefinedMapLayerTypeEnum LayerType { get; } = PredefinedMapLayerTypeEnum.Hydrants;
    public HydrantsLayerTypeEnum HydrantsLayerType { get; set; } = HydrantsLayerTypeEnum.ArcGISOnline;
    public string? Url { get; set; }
    public string? FileName { get; set; }
    public string? OfflineMapsServerFileName { get; set; }
    public bool? Visible { get; set; }
    public string? VisibleSublayers { get; set; }
    public string? PortalItemId { get; set; }
    public string? ArcGISOnlineLayerType { get; set; }
    public string? UrlLayerType { get; set; }
}
