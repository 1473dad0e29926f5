/*
 * Request to store a map-level change, which becomes a MapEventContract with the caller's event
 * type.
 */
using Common.Attributes.Validation;
using DomainServices.Contracts.Maps.Events;
using Common.Enums.EntityEnums;
using System;

namespace DomainServices.Contracts.Maps.Operations;

public class StoreMapOperationContract
{
    [TranslatedRequired]
    public Guid? MapId { get; set; }
    [TranslatedRequired]
    public string JsonData { get; set; }

    /// <summary>
    /// MapId.Value throws InvalidOperationException if MapId is null, and JsonData passes through
    /// as given.
    /// </summary>
    public MapEventContract ToEventContract(MapEventType eventType)
    {
        return new MapEventContract()
        {
            MapId = MapId.Value,
            JsonData = JsonData,
            EventType = eventType
        };
    }
}
