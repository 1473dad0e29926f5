/*
 * Returns the transition subservice for a given map event category.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Interfaces.Maps.State.Transitions;

internal interface IMapEventTransitionSubserviceFactory
{
    IMapEventTransitionSubservice Create(MapEventCategory mapEventCategory);
}
