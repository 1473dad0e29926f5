/*
 * Picks the Dmps event handler for a given event category and type.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Interfaces.Maps.State.Storage.Persistence.Maps;

internal interface IDmpsEventHandlerFactory
{
    IDmpsEventHandler Create(MapEventCategory eventCategory, MapEventType eventType);
}
