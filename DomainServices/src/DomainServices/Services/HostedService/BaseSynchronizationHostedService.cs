/*
 * Runs a background loop that keeps restarting a synchronization action for as long as the host
 * has not asked it to stop. On each pass it resolves claims for the first non-admin site and
 * checks that no derived action is still running and that the latest synchronization configuration
 * is present and valid. It then impersonates that site's synchronization user and, if the current
 * strategy has synchronization enabled, calls the derived start action. Derived classes supply the
 * start and stop actions and the "working" flag, which is also what blocks a new pass while one is
 * active. StopAsync cancels the loop first and then calls the derived stop action under the same
 * impersonation.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using static Common.Consts;
using Common.Exceptions;
using Common.Logging;
using Common.Security;
using DomainModel.Entitites;
using DomainModel.Security;
using DomainServices.Exceptions.SynchronizationExceptions;
using DomainServices.Interfaces.HostedService;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.SynchronizationStrategies;
using DomainServices.Services.Synchronization;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

namespace DomainServices.Services.HostedService
{
    public abstract class BaseSynchronizationHostedService : IHostedService
    {
        protected readonly IHostedServiceSiteClaimsProvider claimsProvider;
        protected readonly ILogger logger;
        protected readonly IServiceProvider serviceProvider;
        /// <summary>
        /// Owned by the instance and replaced after a cancellation, so one object can be stopped
        /// and started again.
        /// </summary>
        private CancellationTokenSource stoppingCts = new();

        public abstract Task StartSynchronizationHostedServiceAction(IServiceScope scope);
        public abstract Task StopSynchronizationHostedServiceAction();
        public abstract bool IsHostedServiceWorking();

        public BaseSynchronizationHostedService(
            IHostedServiceSiteClaimsProvider claimsProvider,
            ILogger logger,
            IServiceProvider serviceProvider)
        {
            this.claimsProvider = claimsProvider;
            this.logger = logger;
            this.serviceProvider = serviceProvider;
        }

        /// <summary>
        /// Returns at once and leaves RunService running on the thread pool, so host startup is not
        /// held up by the synchronization loop.
        /// </summary>
        public Task StartAsync(CancellationToken cancellationToken)
        {
            // After StopAsync the old source stays cancelled, and the new loop would exit at once
            // unless it got a fresh source; RestartAsync depends on this swap.
            if (stoppingCts.IsCancellationRequested)
            {
                stoppingCts.Dispose(); // release resources
                stoppingCts = new CancellationTokenSource();
            }
            _ = Task.Run(() => RunService(stoppingCts.Token));
            return Task.CompletedTask;
        }

        private async Task RunService(CancellationToken stoppingToken)
        {
            while (!stoppingToken.IsCancellationRequested)
            {
                try
                {
                    // A new scope on every pass keeps scoped services such as repositories and
                    // contexts from living across iterations.
                    using var scope = serviceProvider.CreateScope();
                    var claim = await GetSingleSiteClaims();
                    var securityContextProvider = scope.ServiceProvider.GetRequiredService<ISecurityContextProvider>();

                    // This check uses the root provider and not the iteration scope. When a
                    // derived action is still marked as working, or the configuration is invalid,
                    // the loop waits 10 seconds and tries again.
                    if (!await CanServicesBeStarted())
                    {
                        await Task.Delay(10000, stoppingToken);
                        continue;
                    }
                    using (securityContextProvider.Impersonate(claim))
                    {
                        var synchronizationStrategyService = scope.ServiceProvider
                            .GetRequiredService<ISynchronizationStrategyService>();
                        var strategy = synchronizationStrategyService.GetSynchronizationStrategy();
                        if (await strategy.IsSynchronizationEnabled())
                        {
                            // The derived actions shown in this codebase include their own
                            // 10-second delay, and that delay sets the pace of the loop while
                            // synchronization is enabled.
                            await StartSynchronizationHostedServiceAction(scope);
                        }
                    }
                }
                catch (OperationCanceledException) when (stoppingToken.IsCancellationRequested)
                {
                    break;
                }
                catch (Exception e)
                {
                    logger.Error(e, $"{GetType().Name} iteration failed; continuing.");
                    // Any other failure is logged and followed by a 10-second back-off so the loop
                    // does not spin. A stop request during that wait ends the loop.
                    try { await Task.Delay(10000, stoppingToken); } catch (OperationCanceledException) { break; }
                }
            }
        }

        public virtual async Task StopAsync(CancellationToken cancellationToken)
        {
            // Cancelling first means RunService starts no new pass while the stop action runs.
            await stoppingCts.CancelAsync();
            var claims = await GetSingleSiteClaims();
            // The derived stop action is called only while a derived action reports itself as
            // working. Otherwise there is nothing to stop, and StopAsync returns after cancelling.
            bool hostedServiceWorking = IsHostedServiceWorking();
            if (!hostedServiceWorking)
            {
                return;
            }
            // StopAsync has no iteration scope, so these services come from the root provider.
            var securityContextProvider = serviceProvider.GetRequiredService<ISecurityContextProvider>();
            using (securityContextProvider.Impersonate(claims))
            {
                var synchronizationStrategyService = serviceProvider.GetRequiredService<ISynchronizationStrategyService>();
                var strategy = synchronizationStrategyService.GetSynchronizationStrategy();
                if (await strategy.IsSynchronizationEnabled())
                {
                    await StopSynchronizationHostedServiceAction();
                }
            }
        }

        public async Task RestartAsync(CancellationToken cancellationToken)
        {
            await StopAsync(cancellationToken);
            // StartAsync notices the source that StopAsync cancelled and replaces it, so the loop
            // starts again.
            await StartAsync(cancellationToken);
        }

        protected async Task<ClaimsWithSiteIdContract> GetSingleSiteClaims()
        {
            // Admin-site claims are filtered out and only the first remaining one is kept. First
            // throws when no other site exists, and RunService catches that as an iteration
            // failure.
            var claims = (await claimsProvider.Get())
                .Where(x => x.SiteId != SitesIds.AdminSiteId)
                .Take(1)
                .ToList();
            return claims.First();
        }

        private async Task<bool> CanServicesBeStarted()
        {
            if (IsHostedServiceWorking()) return false;
            var synchronizationConfigurationValidationService = serviceProvider.GetRequiredService<ISynchronizationConfigurationValidationService>();
            var synchronizationConfiguration = await GetSynchronizationConfigurationAsync();
            return IsSynchronizationConfigurationValid(synchronizationConfiguration, synchronizationConfigurationValidationService);
        }

        private async Task<SynchronizationConfiguration> GetSynchronizationConfigurationAsync()
        {
            var synchronizationConfigurationRetrievingService = serviceProvider.GetRequiredService<ISynchronizationConfigurationRetrievingService>();
            return await synchronizationConfigurationRetrievingService.GetLatestConfiguration();
        }

        private static bool IsSynchronizationConfigurationValid(
            SynchronizationConfiguration synchronizationConfiguration,
            ISynchronizationConfigurationValidationService validationService)
        {
            // No configuration at all, or a configuration of type NoSynchronization, counts as
            // invalid without asking the validator.
            if (synchronizationConfiguration is null || synchronizationConfiguration.ConfigurationType is global::Common.Enums.EntityEnums.SynchronizationRoleEnum.NoSynchronization)
            {
                return false;
            }

            return validationService.Validate(synchronizationConfiguration);
        }
    }
}
