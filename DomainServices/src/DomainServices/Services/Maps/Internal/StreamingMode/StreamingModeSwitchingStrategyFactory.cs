/*
 * Picks the streaming mode switching strategy whose NewStreamingMode matches the requested mode.
 */
using DomainServices.Interfaces.Maps.Internal.StreamingMode;
using Common.Enums.EntityEnums;

namespace DomainServices.Services.Maps.Internal.StreamingMode;

internal class StreamingModeSwitchingStrategyFactory
    (IEnumerable<IStreamingModeSwitchingStrategy> streamingModeSwitchingStrategies) : IStreamingModeSwitchingStrategyFactory
{
    public IStreamingModeSwitchingStrategy Create(MapStreamingMode mapStreamingMode)
    {
        // Two strategies with the same mode make SingleOrDefault throw InvalidOperationException,
        // and no match throws NotSupportedException.
        var requestedFactory = streamingModeSwitchingStrategies
            .SingleOrDefault(s => s.NewStreamingMode == mapStreamingMode);

        return requestedFactory ??
               throw new NotSupportedException($"No streaming mode switching strategy found matching {nameof(MapStreamingMode)} '{mapStreamingMode}'.");
    }
}
