/*
 * Result type for mission event refresh jobs, adding nothing to its base class.
 */
using DomainServices.Dto.HostedServices;

namespace DomainServices.Dto.Synchronization.RefreshJobs
{
    public class MissionEventSynchronizationRefreshResultDto : BaseJobItemResultDto
    {
    }
}
