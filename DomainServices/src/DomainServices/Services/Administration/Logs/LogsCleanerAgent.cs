/*
 * Runs the log-cleaning job on the schedule kept by BaseAgent, which reads the interval from the
 * configuration key given here. Each run resolves ILogsCleanerAgentJob from the provider passed in
 * and awaits it; the site id is not used.
 */
using DomainServices.Services.HostedServices;
using Common.Logging;
using DomainServices.Interfaces.HostedService;
using DomainServices.Interfaces.Missions;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace DomainServices.Services.Administration.Logs
{
    internal class LogsCleanerAgent : BaseAgent
    {
        public LogsCleanerAgent(
            IHostedServiceSiteClaimsProvider claimsProvider,
            IServiceProvider serviceProvider,
            IConfiguration configuration,
            ILogger logger
        ) : base(claimsProvider, serviceProvider, configuration, logger)
        {
        }
        protected override string ExecutionIntervalKey => "Jobs:LogsCleanerAgent:ExecutionIntervalInMilliseconds";
        protected override async Task Run(IServiceProvider serviceProvider, Guid siteId)
        {
            var logsCleanerJob = serviceProvider.GetService<ILogsCleanerAgentJob>();
            await logsCleanerJob.Run();
        }


    }
}
