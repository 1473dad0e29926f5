/*
 * Runs every registered startup job once per active site, impersonating that site's
 * synchronization user in a dedicated scope. Host startup is blocked only when the work finishes
 * synchronously. StopAsync waits for the run to finish or for the host's stop token to fire.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using DomainModel.Security;
using DomainServices.Interfaces.HostedService;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

namespace DomainServices.Services.HostedServices
{
    public class StartupJobsRunner :  IHostedService, IDisposable
    {
        private readonly IEnumerable<IStartupJob> startupJobs;
        private readonly IHostedServiceSiteClaimsProvider claimsProvider;
        private readonly IServiceProvider serviceProvider;
        private readonly CancellationTokenSource cancellationTokeSource = new();
        private Task executingTask;

        public StartupJobsRunner(
            IEnumerable<IStartupJob> startupJobs,
            IServiceProvider serviceProvider,
            IHostedServiceSiteClaimsProvider claimsProvider)
        {
            this.startupJobs = startupJobs;
            this.serviceProvider = serviceProvider;  
            this.claimsProvider = claimsProvider;
        }

        public virtual Task StartAsync(CancellationToken cancellationToken)
        {
            executingTask = ExecuteAsync();

            // A task that is already complete, including one that faulted, is returned so the host
            // sees its result. Otherwise startup goes on while the jobs run.
            if (executingTask.IsCompleted)
            {
                return executingTask;
            }

            return Task.CompletedTask;
        }


        public virtual async Task StopAsync(CancellationToken cancellationToken)
        {
            if (executingTask != null)
            {
                try
                {
                    cancellationTokeSource.Cancel();
                }
                finally
                {
                    // Task.Delay with -1 never finishes on its own. This waits until the jobs
                    // finish or the host's stop token is cancelled, whichever comes first.
                    await Task.WhenAny(executingTask, Task.Delay(-1, cancellationToken));
                }
            }
        }
        public async Task ExecuteAsync()
        {
            foreach (var claim in await claimsProvider.Get())
            {
                using var scope = serviceProvider.CreateScope();
                var securityContextProvider = scope.ServiceProvider.GetRequiredService<ISecurityContextProvider>();
                using (securityContextProvider.Impersonate(claim))
                {
                    // Jobs run in the order they were registered, each awaited before the next,
                    // and all jobs for one site share that site's scope.
                    foreach (var job in startupJobs)
                    {
                        await job.ExecuteAsync(scope.ServiceProvider, claim.SiteId);
                    }
                }
            }
        }
        public virtual void Dispose()
        {
            cancellationTokeSource.Cancel();
        }
    }
}
