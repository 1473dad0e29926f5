/*
 * A strategy that adds a map event under the streaming mode it exposes and reports success as a
 * boolean.
 */
using DomainServices.Contracts.Maps.Events;
using Common.Enums.EntityEnums;

namespace DomainServices.Interfaces.Maps.Internal;

internal interface IEventAddingStrategy
{
    MapStreamingMode MapStreamingMode { get; }

    bool TryAddEvent(BaseMapEventContract eventContract);
}
