/*
 * Handles one queued refresh request by running, one after another, every registered refresh job
 * whose categories include the event's category. Jobs are awaited in order, so an exception from
 * one job stops the later jobs and leaves Handle.
 */
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Dto.Synchronization.RefreshJobs;
using DomainServices.Interfaces.HostedServices;
using DomainServices.Interfaces.Synchronization.RefreshJobbers;

namespace DomainServices.Services.Synchronization.RefreshJobs;

public class MissionEventSynchronizationRefreshRequestHandler:IJobItemHandler<MissionEventSynchronizationRefreshRequestDto, MissionEventSynchronizationRefreshResultDto>
{
    private readonly IEnumerable<IMissionEventSynchronizationRefreshJob> refreshJobs;

    public MissionEventSynchronizationRefreshRequestHandler(IEnumerable<IMissionEventSynchronizationRefreshJob> refreshJobs)
    {
        this.refreshJobs = refreshJobs;
    }

    public async Task<MissionEventSynchronizationRefreshResultDto> Handle(MissionEventSynchronizationRefreshRequestDto jobItem)
    {
        await ProcessEvent(jobItem.MissionEvent);
        

        // Success is true whenever ProcessEvent finishes, even when no job matched or a job
        // decided not to run.
        return new MissionEventSynchronizationRefreshResultDto { Success = true };
    }
    
    public async Task ProcessEvent(BaseMissionSynchronizationEvent missionEvent)
    {
        // ToList fixes the set of matching jobs before any of them runs. If none match, the loop
        // is skipped.
        var jobsToRunEventProcessing=  refreshJobs.Where(a=>a.GetSynchronizationEventCategories().Contains(missionEvent.EventCategory)).ToList();

        foreach (var job in jobsToRunEventProcessing)
        {
            await job.ProcessEvent(missionEvent);
        }
    }
}
