/*
 * Layer loaded from a portal, extending the base layer with portal id, owner and licence details,
 * an optional basemap and a nested sublayer tree.
 */
namespace MiviZo.RestApi.Contracts.Maps.Layer;

public class MapArcgisPortalLayerRestApiContract : MapBaseLayerRestApiContract
{
    public string PortalId { get; set; } = null!;

    public string? ThumbnailUrl { get; set; }

    public string? Owner { get; set; }

    public string? LicenseInfo { get; set; }

    public DateTime Modified { get; set; }

    public string? AccessInformation { get; set; }

    /// <summary>
    /// MapArcgisPortalLayerJsonContract turns this into its own basemap entry with Visible set to
    /// false.
    /// </summary>
    public BasemapContract? Basemap { get; set; }

    public MapArcgisPortalSubLayerRestApiContract[]? Sublayers { get; set; }
    
    public bool LabelsVisible { get; set; }
}
