/*
 * Connects the email-receiving job to the base agent. It supplies the configuration key that holds
 * the execution interval in milliseconds, and on each run it resolves the job from the given
 * service provider and awaits it.
 */
using Common.Logging;
using DomainServices.Interfaces.Emailing;
using DomainServices.Interfaces.HostedService;
using DomainServices.Services.HostedServices;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace DomainServices.Services.Emailing
{
    public class EmailReceiverAgent : BaseAgent
    {
        protected override string ExecutionIntervalKey => "Jobs:EmailAgent:ExecutionIntervalInMilliseconds";

        public EmailReceiverAgent(IHostedServiceSiteClaimsProvider claimsProvider, 
            IServiceProvider serviceProvider, 
            IConfiguration configuration, 
            ILogger logger) 
            : base(claimsProvider, serviceProvider, configuration, logger)
        {
        }

        protected override async Task Run(IServiceProvider serviceProvider, Guid siteId)
        {
            // Resolved from the provider passed to Run, not from the one given to the constructor.
            var emailAgentJob = serviceProvider.GetService<IEmailReceiveAgentJob>();

            await emailAgentJob.Run();
        }
    }
}
