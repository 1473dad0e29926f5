/*
 * Declares a store of mission resource change-status request lists keyed by mission resource id.
 * It extends a job items container whose item type is the single request DTO, not the list DTO.
 */
using DomainServices.Dto.Container.MissionResource;
using DomainServices.Interfaces.HostedServices;

namespace DomainServices.Interfaces.Resources.Access;

public interface IMissionResourceChangeStatusRequestsContainer : IJobItemsContainer<MissionResourceChangeStatusRequestDto>
{
    bool TryAdd(Guid missionResourceId, MissionResourceChangeStatusRequestListDto request);
    bool TryGetValue(Guid missionResourceId, out MissionResourceChangeStatusRequestListDto value);
    bool TryRemove(Guid missionResourceId);
}
