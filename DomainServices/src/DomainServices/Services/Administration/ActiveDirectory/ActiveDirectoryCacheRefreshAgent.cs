/*
 * Hosted agent whose per-site run resolves the active directory cache refresh job from the service
 * provider it is given and awaits it. It also hands the base agent the configuration key for its
 * execution interval.
 */
using System;
using System.Threading.Tasks;
using Common.Logging;
using DomainServices.Interfaces.Administration.ActiveDirectory;
using DomainServices.Interfaces.HostedService;
using DomainServices.Services.HostedServices;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace DomainServices.Services.Administration.ActiveDirectory
{
    /// <summary>
    /// Agent for active directory cache refresh
    /// </summary>
    internal class ActiveDirectoryCacheRefreshAgent
        : BaseAgent
    {
        /// <summary>
        /// Colon-separated path, which IConfiguration reads as nested sections: Jobs, then this
        /// agent's section, then the interval value in milliseconds.
        /// </summary>
        protected override string ExecutionIntervalKey => "Jobs:ActiveDirectoryCacheRefreshAgent:ExecutionIntervalInMilliseconds";

        public ActiveDirectoryCacheRefreshAgent(
            IHostedServiceSiteClaimsProvider claimsProvider,
            IServiceProvider serviceProvider,
            IConfiguration configuration,
            ILogger logger)
            : base(claimsProvider, serviceProvider, configuration, logger)
        {
        }

        protected override async Task Run(IServiceProvider serviceProvider, Guid siteId)
        {
            // The job comes from the provider passed into each run, not from the constructor's
            // provider, so its dependencies come from that provider.
            var activeDirectoryAgentJob = serviceProvider.GetService<IActiveDirectoryCacheRefreshAgentJob>();
            await activeDirectoryAgentJob.Run(siteId);
        }
    }
}
