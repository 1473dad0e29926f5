/*
 * Selects the event-adding strategy that matches a given map streaming mode.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Interfaces.Maps.Internal.EventAdding;

internal interface IEventAddingStrategyFactory
{
    IEventAddingStrategy Create(MapStreamingMode mapStreamingMode);
}
