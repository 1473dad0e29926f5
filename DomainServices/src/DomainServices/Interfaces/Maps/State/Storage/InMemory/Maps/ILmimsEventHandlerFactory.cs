/*
 * Picks the Lmims event handler for a given event category and type.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Interfaces.Maps.State.Storage.InMemory.Maps;

internal interface ILmimsEventHandlerFactory
{
    ILmimsEventHandler Create(MapEventCategory eventCategory, MapEventType eventType);
}
