/*
 * Gives scheduled agents a per-site run. Each execution goes over every cached site claim, opens a
 * fresh DI scope, impersonates the site's synchronization user together with the scope's message
 * operation context, and calls the derived Run with that scope's provider and site ID.
 */
using DomainServices.Interfaces.HostedService;
using DomainServices.Interfaces.Messages.Internal;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Common.Logging;
using Common.Services.HostedServices;
using DomainModel.Security;
using System;
using System.Threading.Tasks;

namespace DomainServices.Services.HostedServices
{
    public abstract class BaseAgent : BaseHostedService
    {
        private readonly IHostedServiceSiteClaimsProvider claimsProvider;

        protected abstract Task Run(IServiceProvider serviceProvider, Guid siteId);

        protected BaseAgent(
            IHostedServiceSiteClaimsProvider claimsProvider,
            IServiceProvider serviceProvider,
            IConfiguration configuration,
            ILogger logger)
            : base(serviceProvider, configuration, logger)
        {
            this.claimsProvider = claimsProvider;
        }

        protected override async Task ExecuteAction()
        {
            foreach (var claim in await claimsProvider.Get())
            {
                // One scope per site keeps scoped services and their state separate between sites.
                using var scope = serviceProvider.CreateScope();
                var securityContextProvider = scope.ServiceProvider.GetRequiredService<ISecurityContextProvider>();

                // GetService allows a missing message operation context. Whatever is resolved is
                // handed to Impersonate as an IDisposable.
                var messageOperationContext = scope.ServiceProvider.GetService<IMessageOperationContext>();
                using (securityContextProvider.Impersonate(claim, (IDisposable)messageOperationContext))
                {
                    await Run(scope.ServiceProvider, claim.SiteId);
                }
            }
        }
    }
}
