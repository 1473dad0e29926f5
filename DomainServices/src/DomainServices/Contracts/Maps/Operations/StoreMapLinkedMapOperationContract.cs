/*
 * Request to store a link from one map to another, which becomes a MapLinkedMapEventContract with
 * the caller's event type.
 */
using Common.Attributes.Validation;
using DomainServices.Contracts.Maps.Events;
using Common.Enums.EntityEnums;
using System;

namespace DomainServices.Contracts.Maps.Operations;

public class StoreMapLinkedMapOperationContract
{
    [TranslatedRequired]
    public Guid? MapId { get; set; }
    [TranslatedRequired]
    public Guid? LinkedMapId { get; set; }
    [TranslatedRequired]
    public string JsonData { get; set; }

    /// <summary>
    /// Copies JsonData unchanged, and MapId.Value or LinkedMapId.Value throws
    /// InvalidOperationException if either is null.
    /// </summary>
    public MapLinkedMapEventContract ToEventContract(MapEventType eventType)
    {
        return new MapLinkedMapEventContract()
        {
            MapId = MapId.Value,
            LinkedMapId = LinkedMapId.Value,
            JsonData = JsonData,
            EventType = eventType
        };
    }
}
