/*
 * Runs a cleaner job for the site it is given, but only when this node's synchronization role is
 * Master or NoSynchronization. The agent supplies the configuration key for its execution
 * interval. It resolves the job from the service provider passed to Run rather than from the one
 * given to the constructor.
 */
using System;
using System.Threading.Tasks;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainServices.Interfaces.HostedService;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Services.HostedServices;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using NLog;

namespace DomainServices.Services.Missions
{
    class ElsCleanerAgent : BaseAgent
    {
        private readonly ISynchronizationSettingsService synchronizationSettingsService;

        public ElsCleanerAgent(
            IHostedServiceSiteClaimsProvider claimsProvider, 
            IServiceProvider serviceProvider, 
            IConfiguration configuration, 
            global::Common.Logging.ILogger logger) : base(claimsProvider, serviceProvider, configuration, logger)
        {
            // The settings service is resolved once and kept for the agent's lifetime, unlike the
            // job resolved on each Run.
            synchronizationSettingsService = serviceProvider.GetRequiredService<ISynchronizationSettingsService>();
        }

        protected override string ExecutionIntervalKey => "Jobs:ElsCleanerAgent:ExecutionIntervalInMilliseconds";
        
        protected override async Task Run(IServiceProvider serviceProvider, Guid siteId)
        {
            var synchronizationRole = synchronizationSettingsService.GetSynchronizationRole();

            // Any other synchronization role returns without work, so cleaning only happens on a
            // master or on a node that does not synchronize.
            if (synchronizationRole != SynchronizationRoleEnum.Master && synchronizationRole != SynchronizationRoleEnum.NoSynchronization)
            {
                return;
            }

            // Resolved on each call from the provider passed to Run, so the job gets that call's
            // services rather than the constructor's.
            IElsCleanerAgentJob elsCleanerAgentJob = serviceProvider.GetService<IElsCleanerAgentJob>();

            await elsCleanerAgentJob.Run();
        }
    }
}
