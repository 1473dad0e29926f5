/*
 * Connects the email job to the hosted agent base class. It names the configuration key that holds
 * the run interval. When the base class calls Run, it resolves IEmailAgentJob from the service
 * provider it is given and awaits it.
 */
using System;
using System.Threading.Tasks;
using Common.Logging;
using DomainServices.Interfaces.Emailing;
using DomainServices.Interfaces.HostedService;
using DomainServices.Services.HostedServices;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace DomainServices.Services.Emailing
{
    internal class EmailAgent : BaseAgent
    {
        protected override string ExecutionIntervalKey => "Jobs:EmailAgent:ExecutionIntervalInMilliseconds";

        public EmailAgent(IHostedServiceSiteClaimsProvider claimsProvider, IServiceProvider serviceProvider, IConfiguration configuration, ILogger logger)
            : base(claimsProvider, serviceProvider, configuration, logger)
        {
        }

        protected override async Task Run(IServiceProvider serviceProvider, Guid siteId)
        {
            // The job is resolved from the provider passed into Run, not the one given to the
            // constructor, so its dependencies come from that provider.
            IEmailAgentJob emailAgentJob = serviceProvider.GetService<IEmailAgentJob>();

            await emailAgentJob.Run();
        }
    }
}
