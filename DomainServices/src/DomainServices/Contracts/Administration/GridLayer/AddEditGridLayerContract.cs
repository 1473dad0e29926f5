/*
 * Holds add or edit form data for the grid layer, with default name and grid layer type plus
 * optional URL, file, visibility and layer type strings.
 */
using Common.Enums.EntityEnums;
using Common.Enums;

namespace DomainServices.Contracts.Administration.GridLayer;

public class AddEditGridLayerContract
{
    public Guid? Id { get; set; }
    public string? Name { get; set; } = "GridLayer";
    /// <summary>
    /// This is get-only, so the layer type is always GridLayer and cannot be changed.
    /// </summary>
    public PredefinedMapLayerTypeEnum LayerType { get; } = PredefinedMapLayerTypeEnum.GridLayer;
    public GridLayerTypeEnum GridLayerType { get; set; } = GridLayerTypeEnum.EdasCoordinates;
    public string? Url { get; set; }
    public string? FileName { get; set; }
    public string? OfflineMapsServerFileName { get; set; }
    public bool? Visible { get; set; }
    public string? VisibleSublayers { get; set; }
    public string? PortalItemId { get; set; }
    public string? ArcGISOnlineLayerType { get; set; }
    public string? UrlLayerType { get; set; }
}
