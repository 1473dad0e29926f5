/*
 * Picks the event adding strategy registered for a map's streaming mode.
 */
using DomainServices.Interfaces.Maps.Internal;
using DomainServices.Interfaces.Maps.Internal.EventAdding;
using Common.Enums.EntityEnums;

namespace DomainServices.Services.Maps.Internal.EventAdding;

internal class EventAddingStrategyFactory
    (IEnumerable<IEventAddingStrategy> eventAddingStrategies) : IEventAddingStrategyFactory
{
    public IEventAddingStrategy Create(MapStreamingMode mapStreamingMode)
    {
        // SingleOrDefault throws InvalidOperationException if two strategies claim the same mode,
        // and a mode with none ends in NotSupportedException.
        var requestedFactory = eventAddingStrategies
            .SingleOrDefault(s => s.MapStreamingMode == mapStreamingMode);

        return requestedFactory ??
               throw new NotSupportedException($"No event adding strategy found matching {nameof(MapStreamingMode)} '{mapStreamingMode}'.");
    }
}
