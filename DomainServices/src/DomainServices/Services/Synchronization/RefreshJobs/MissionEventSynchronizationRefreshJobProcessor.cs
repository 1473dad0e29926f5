/*
 * Background processor that runs the queued mission synchronization refresh requests. It binds the
 * generic JobItemsProcessor to the refresh request container, the handler interface, and the
 * request and result DTOs. It also passes its dependencies to the base class, which does the
 * processing.
 */
using DomainServices.Dto.Synchronization.RefreshJobs;
using DomainServices.Interfaces.HostedService;
using DomainServices.Interfaces.HostedServices;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.RefreshJobs;
using DomainServices.Services.HostedServices;
using Microsoft.Extensions.Configuration;

namespace DomainServices.Services.Synchronization.RefreshJobs;

public class MissionEventSynchronizationRefreshJobProcessor : JobItemsProcessor<IMissionEventSynchronizationRefreshRequestContainer, IJobItemHandler<MissionEventSynchronizationRefreshRequestDto, MissionEventSynchronizationRefreshResultDto>, MissionEventSynchronizationRefreshRequestDto, MissionEventSynchronizationRefreshResultDto>
{
    private readonly ISynchronizationSettingsService synchronizationSettingsService;

    /// <summary>
    /// The trailing false goes to the base constructor unchanged, and the base class defines what
    /// it means.
    /// </summary>
    public MissionEventSynchronizationRefreshJobProcessor(IHostedServiceSiteClaimsProvider claimsProvider, IMissionEventSynchronizationRefreshRequestContainer requestContainer, IServiceProvider serviceProvider, IConfiguration configuration, global::Common.Logging.ILogger logger, ISynchronizationSettingsService synchronizationSettingsService) : base(claimsProvider, requestContainer,
        serviceProvider,  configuration,  logger, false)
    {
        this.synchronizationSettingsService = synchronizationSettingsService;
    }

    protected override string ExecutionIntervalKey
    {
        // Configuration key for the interval between runs, in milliseconds.
        get { return "Jobs:SynchronizationRefreshJobs:ExecutionIntervalInMilliseconds"; }
    }

    protected override Task ExecuteAction()
    {
        // This override only calls the base implementation, so processing works the same as
        // without it.
        return base.ExecuteAction();
    }
}
