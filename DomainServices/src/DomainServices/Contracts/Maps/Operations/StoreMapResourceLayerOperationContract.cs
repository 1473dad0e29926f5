/*
 * Request to store the map's resource layer, always converted into an Update-type
 * MapResourceLayerEventContract.
 */
using Common.Attributes.Validation;
using DomainServices.Contracts.Maps.Events;
using Common.Enums.EntityEnums;
using System;

namespace DomainServices.Contracts.Maps.Operations;

public class StoreMapResourceLayerOperationContract
{
    [TranslatedRequired]
    public Guid? MapId { get; set; }
    [TranslatedRequired]
    public string JsonData { get; set; }

    /// <summary>
    /// There is no Add or Remove path here, and MapId.Value throws InvalidOperationException when
    /// MapId is null.
    /// </summary>
    public MapResourceLayerEventContract ToEventContract()
    {
        return new MapResourceLayerEventContract()
        {
            MapId = MapId.Value,
            JsonData = JsonData,
            EventType = MapEventType.Update
        };
    }
}
