/*
 * Stores map overtaking request DTOs keyed by map id, as a job items container from the
 * hosted-services interfaces.
 */
using DomainServices.Dto.Maps.Events.Access;
using DomainServices.Interfaces.HostedServices;

namespace DomainServices.Interfaces.Maps.Access;

public interface IMapOvertakingRequestsContainer : IJobItemsContainer<MapOvertakingRequestDto>
{
    bool TryAdd(Guid mapId, MapOvertakingRequestDto request);
    bool TryGetValue(Guid mapId, out MapOvertakingRequestDto? value);
}
