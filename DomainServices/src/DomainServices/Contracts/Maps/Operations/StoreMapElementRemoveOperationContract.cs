/*
 * Request to remove a map element, which becomes a Remove-type MapElementEventContract.
 */
using Common.Attributes.Validation;
using DomainServices.Contracts.Maps.Events;
using Common.Enums.EntityEnums;
using System;

namespace DomainServices.Contracts.Maps.Operations;

public class StoreMapElementRemoveOperationContract
{
    [TranslatedRequired]
    public Guid? MapId { get; set; }
    [TranslatedRequired]
    public Guid? ClientId { get; set; }

    /// <summary>
    /// JsonData is left null for removals, and a null MapId or ClientId throws
    /// InvalidOperationException on .Value.
    /// </summary>
    public MapElementEventContract ToEventContract()
    {
        return new MapElementEventContract()
        {
            MapId = MapId!.Value,
            JsonData = null,
            ClientId = ClientId!.Value,
            EventType = MapEventType.Remove
        };
    }
}
