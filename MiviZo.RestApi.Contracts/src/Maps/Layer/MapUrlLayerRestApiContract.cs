/*
 * Layer added from a URL, marked live by default, with optional nested sublayers.
 */
namespace MiviZo.RestApi.Contracts.Maps.Layer;

public class MapUrlLayerRestApiContract : MapBaseLayerRestApiContract
{
    public bool IsLiveLayerFromUrl { get; set; } = true;
    public bool LabelsVisible { get; set; }

    public MapUrlSubLayerRestApiContract[]? Sublayers { get; set; }
}
