/*
 * Keeps map streaming request DTOs keyed by map id in a job items container, with TryAdd and
 * TryGetValue reporting success as booleans.
 */
using DomainServices.Dto.Maps.Events;
using DomainServices.Dto.Maps.Events.Access;
using DomainServices.Interfaces.HostedServices;

namespace DomainServices.Interfaces.Maps.Access;

internal interface IMapStreamingRequestContainer : IJobItemsContainer<MapStreamingRequestDto>
{
    bool TryAdd(Guid mapId, MapStreamingRequestDto request);

    bool TryGetValue(Guid mapId, out MapStreamingRequestDto? value);
}
