/*
 * Queue of refresh request DTOs. It adds no members to BaseJobItemsContainer and only implements
 * IMissionEventSynchronizationRefreshRequestContainer.
 */
using DomainServices.Dto.Synchronization.RefreshJobs;
using DomainServices.Interfaces.Synchronization.RefreshJobs;
using DomainServices.Services.HostedService;

namespace DomainServices.Services.Synchronization.RefreshJobs;

public class MissionEventSynchronizationRefreshRequestContainer:BaseJobItemsContainer<MissionEventSynchronizationRefreshRequestDto>,IMissionEventSynchronizationRefreshRequestContainer
{
}
