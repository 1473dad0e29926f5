/*
 * Portal sublayer node; Sublayers nests the same type, so the tree can be any depth and ends where
 * the array is null.
 */
namespace MiviZo.RestApi.Contracts.Maps.Layer;

public class MapArcgisPortalSubLayerRestApiContract : MapBaseSubLayerRestApiContract
{
    public string PortalId { get; set; } = null!;

    public string Type { get; set; } = null!;

    public double Opacity { get; set; }

    public string Url { get; set; } = null!;

    public string? ThumbnailUrl { get; set; }

    public MapArcgisPortalSubLayerRestApiContract[]? Sublayers { get; set; }
}
