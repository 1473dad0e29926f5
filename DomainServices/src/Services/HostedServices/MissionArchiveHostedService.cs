/*
 * A periodic agent that triggers the mission archive job for a site, with its interval taken from
 * the configured key. Each run resolves the job from the given provider and skips when archiving
 * is disabled or a cycle is already running. Any failure of the cycle is logged rather than
 * rethrown, so the exception does not leave Run.
 */
using DomainServices.Interfaces.HostedService;
using DomainServices.Services.HostedServices;
using Microsoft.Extensions.Configuration;
using System;
using System.Threading.Tasks;
using Common.Logging;
using Microsoft.Extensions.DependencyInjection;

namespace Services.HostedServices
{
    public class MissionArchiveHostedService : BaseAgent
    {
        protected override string ExecutionIntervalKey { get; } = "Jobs:MissionArchiveAgent:ExecutionIntervalInMilliseconds";

        public MissionArchiveHostedService(IHostedServiceSiteClaimsProvider claimsProvider,
            IServiceProvider serviceProvider, IConfiguration configuration, ILogger logger)
            : base(claimsProvider, serviceProvider, configuration, logger)
        {
        }

        protected override async Task Run(IServiceProvider sp, Guid siteId)
        {
            var missionService = sp.GetRequiredService<IMissionArchiveJob>();
            var settings = await missionService.GetSettings();
            if (!settings.Enabled) return;
            // IsRunning reads state shared across job instances, so a cycle still in progress from
            // an earlier tick makes this tick skip.
            if (missionService.IsRunning()) return;

            try
            {
                await missionService.RunIfEnabled();
            }
            catch (Exception ex)
            {
                logger.Error(ex, "MissionArchive: an error occurred while running the cycle.");
            }
        }

        /// <summary>
        /// Restarts the timer with a new interval only when one is given and it differs by at least
        /// 1 ms. For example, with a current interval of 60000, a given 60000 returns, while a
        /// given 30000 disables the timer, sets the interval and re-enables it.
        /// </summary>
        private void UpdateExecutionInterval(int? settingsExecutionIntervalInMilliseconds)
        {
            if (settingsExecutionIntervalInMilliseconds == null) return;
            if (Math.Abs(ExecutionTimer.Interval - settingsExecutionIntervalInMilliseconds.Value) < 1) return;
            ExecutionTimer.Enabled = false;
            ExecutionTimer.Interval = settingsExecutionIntervalInMilliseconds.Value;
            ExecutionTimer.Enabled = true;
        }
    }
}
