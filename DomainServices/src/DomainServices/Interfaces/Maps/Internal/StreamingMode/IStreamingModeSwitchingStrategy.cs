/*
 * Switches a given map into the streaming mode named by NewStreamingMode.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Interfaces.Maps.Internal.StreamingMode;

internal interface IStreamingModeSwitchingStrategy
{
    MapStreamingMode NewStreamingMode { get; }

    Task SwitchMapStreamingModeAsync(Guid mapId);
}
