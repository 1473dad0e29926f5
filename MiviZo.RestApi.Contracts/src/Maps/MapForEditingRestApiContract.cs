/*
 * Answer to a request to edit a map: the access result with optional map state and sharing
 * options.
 */
using Common.Enums.EntityEnums;

namespace MiviZo.RestApi.Contracts.Maps;

public class MapForEditingRestApiContract
{
    public MapWriteAccessStatus Result { get; set; }
    public MapStateRestApiContract? MapState { get; set; }

    public MapSharingOptionsRestApiContract? MapSharingOptions { get; set; }
}
