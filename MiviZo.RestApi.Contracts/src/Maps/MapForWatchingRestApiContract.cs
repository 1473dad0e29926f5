/*
 * Answer to a request to watch a map: the access result and an optional map state.
 */
using Common.Enums.EntityEnums;

namespace MiviZo.RestApi.Contracts.Maps;

public class MapForWatchingRestApiContract
{
    public MapStreamAccessStatus Result { get; set; }

    public MapStateRestApiContract? MapState { get; set; }
}
