/*
 * Declares a job-items container for mission event synchronization refresh requests, extending the
 * inherited container with an add keyed by event id.
 */
using DomainServices.Dto.Synchronization.RefreshJobs;
using DomainServices.Interfaces.HostedServices;

namespace DomainServices.Interfaces.Synchronization.RefreshJobs;

public interface IMissionEventSynchronizationRefreshRequestContainer
    : IJobItemsContainer<MissionEventSynchronizationRefreshRequestDto>
{
    bool TryAdd(Guid eventId, MissionEventSynchronizationRefreshRequestDto request);
}
