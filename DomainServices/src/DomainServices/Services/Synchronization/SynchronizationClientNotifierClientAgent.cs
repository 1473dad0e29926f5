/*
 * Runs the synchronization client notifier job at the interval read from the configuration key
 * below, with scheduling left to BaseAgent. On each run the agent resolves
 * ISynchronizationClientNotifierJob from the service provider it is handed and awaits it.
 */
using DomainServices.Interfaces.HostedService;
using DomainServices.Interfaces.Synchronization;
using System;
using Microsoft.Extensions.Configuration;
using Common.Logging;
using System.Threading.Tasks;
using DomainServices.Services.HostedServices;

namespace DomainServices.Services.Synchronization
{
    public class SynchronizationClientNotifierClientAgent : BaseAgent
    {
        protected override string ExecutionIntervalKey => "Jobs:SynchronizationClientNotifier:ExecutionIntervalInMilliseconds";

        public SynchronizationClientNotifierClientAgent(IHostedServiceSiteClaimsProvider claimsProvider, IServiceProvider serviceProvider, IConfiguration configuration, ILogger logger) : base(claimsProvider, serviceProvider, configuration, logger)
        {
           
        }

        protected override async Task Run(IServiceProvider serviceProvider, Guid siteId)
        {
            // The job is resolved on every run from the provider passed in, not kept in a field.
            // The siteId argument is not used.
            var clientNotifierJob = (ISynchronizationClientNotifierJob)serviceProvider.GetService(typeof(ISynchronizationClientNotifierJob));
            await clientNotifierJob.Run();
        }
    }
}
