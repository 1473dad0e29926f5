/*
 * Stored layer state for a map, with the layer's settings kept as a raw JSON string.
 */
using Common.Enums.EntityEnums;

namespace MiviZo.RestApi.Contracts.Maps;

public class GetMapLayerStateRestApiContract
{
    public Guid ClientId { get; set; }
    public MapLayerType LayerType { get; set; }
    public string JsonData { get; set; }
    public Guid MapId { get; set; }
}
