/*
 * URL sublayer node whose live flag defaults to false, nesting further nodes.
 */
namespace MiviZo.RestApi.Contracts.Maps.Layer;

public class MapUrlSubLayerRestApiContract : MapBaseSubLayerRestApiContract
{
    public bool IsLiveLayerFromUrl { get; set; }

    public MapUrlSubLayerRestApiContract[]? Sublayers { get; set; }
}
