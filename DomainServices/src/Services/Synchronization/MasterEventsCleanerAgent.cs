/*
 * Background agent that cleans up master synchronization events on each run for a site. It does
 * this only when this node's synchronization role is Master, and passes a configurable batch size
 * to the master events subservice.
 */
using System.Threading.Tasks;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Interfaces.HostedService;
using DomainServices.Services.HostedServices;
using Common.Logging;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Services.Synchronization;

public class MasterEventsCleanerAgent : BaseAgent
{
    private readonly ISynchronizationSettingsService _settingsService;
    private readonly IConfiguration _configuration;

    public MasterEventsCleanerAgent(IHostedServiceSiteClaimsProvider claimsProvider, IServiceProvider serviceProvider, IConfiguration configuration, ILogger logger, ISynchronizationSettingsService settingsService)
        : base(claimsProvider, serviceProvider, configuration, logger)
    {
        _settingsService = settingsService;
        _configuration = configuration;
    }

    /// <summary>
    /// Configuration path of this agent's run interval in milliseconds.
    /// </summary>
    protected override string ExecutionIntervalKey => "Jobs:MasterEventsCleanerAgent:ExecutionIntervalInMilliseconds";

    /// <summary>
    /// Read from configuration on every access, so a changed value applies on the next run; a
    /// missing key yields null and falls back to 100.
    /// </summary>
    protected int BatchSize => _configuration.GetValue<int?>("Jobs:MasterEventsCleanerAgent:BatchSize") ?? 100;

    protected override async Task Run(IServiceProvider provider, Guid siteId)
    {
        // Nodes with any other role return immediately and leave events untouched.
        if (_settingsService.GetSynchronizationRole() != Common.Enums.EntityEnums.SynchronizationRoleEnum.Master)
            return;

        // The subservice is resolved from the provider passed into Run, not held as a field, so it
        // belongs to that run's provider.
        var masterEventsSubservice = provider.GetRequiredService<ISynchronizationMasterEventsSubservice>();
        await masterEventsSubservice.CleanMasterEvents(BatchSize);
    }
}
