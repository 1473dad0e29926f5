/*
 * Request to remove a map layer, which becomes a Remove-type MapLayerEventContract for the given
 * layer type.
 */
using Common.Attributes.Validation;
using DomainServices.Contracts.Maps.Events;
using Common.Enums.EntityEnums;
using System;

namespace DomainServices.Contracts.Maps.Operations;

public class StoreMapLayerRemoveOperationContract
{
    [TranslatedRequired]
    public Guid? MapId { get; set; }
    [TranslatedRequired]
    public Guid? ClientId { get; set; }

    /// <summary>
    /// JsonData is null and no credentials or group are set, and a null MapId or ClientId throws
    /// InvalidOperationException.
    /// </summary>
    public MapLayerEventContract ToEventContract(MapLayerType layerType)
    {
        return new MapLayerEventContract()
        {
            MapId = MapId.Value,
            JsonData = null,
            ClientId = ClientId.Value,
            EventType = MapEventType.Remove,
            LayerType = layerType
        };
    }
}
