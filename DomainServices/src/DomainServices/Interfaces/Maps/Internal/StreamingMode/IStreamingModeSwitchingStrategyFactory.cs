/*
 * Supplies the switching strategy that moves a map into a given streaming mode.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Interfaces.Maps.Internal.StreamingMode;

internal interface IStreamingModeSwitchingStrategyFactory
{
    IStreamingModeSwitchingStrategy Create(MapStreamingMode mapStreamingMode);
}
