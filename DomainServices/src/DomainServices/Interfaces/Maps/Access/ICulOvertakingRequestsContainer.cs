/*
 * Holds Cul overtaking request DTOs keyed by the requested user's id, as a job items container
 * from the hosted-services interfaces.
 */
using DomainServices.Dto.Maps.Events.Access;
using DomainServices.Interfaces.HostedServices;

namespace DomainServices.Interfaces.Maps.Access;

public interface ICulOvertakingRequestsContainer : IJobItemsContainer<CulOvertakingRequestDto>
{
    bool TryAdd(Guid requestedUserId, CulOvertakingRequestDto request);
    bool TryGetValue(Guid requestedUserId, out CulOvertakingRequestDto? value);
}
