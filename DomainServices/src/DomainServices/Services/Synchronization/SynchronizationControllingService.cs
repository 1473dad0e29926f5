/*
 * Starts, stops and restarts the registered hosted services that derive from
 * BaseSynchronizationHostedService. These are found by filtering all IHostedService registrations
 * in the service provider. Services are handled one at a time in the order the provider returns
 * them, each awaited before the next. After a start or restart, the internal client provider is
 * refreshed when the configured role is Client. Stopping leaves the internal client untouched.
 */
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Services.HostedService;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Enums.EntityEnums;

namespace DomainServices.Services.Synchronization
{
    using global::Common.Enums;

    internal class SynchronizationControllingService : ISynchronizationControllingService
    {
        private readonly IServiceProvider serviceProvider;
        private readonly ISynchronizationInternalClientProvider synchronizationInternalClientProvider;
        private readonly ISynchronizationSettingsService synchronizationSettingsService;

        public SynchronizationControllingService(
            IServiceProvider serviceProvider, 
            ISynchronizationInternalClientProvider synchronizationInternalClientProvider,
            ISynchronizationSettingsService synchronizationSettingsService)
        {
            this.serviceProvider = serviceProvider;
            this.synchronizationInternalClientProvider = synchronizationInternalClientProvider;
            this.synchronizationSettingsService = synchronizationSettingsService;
        }

        public async Task RestartSynchronizationHostedServicesAsync()
        {
            var synchronizationHostedServices = GetSynchronizationHostedServices();

            foreach (var hostedService in synchronizationHostedServices)
            {
                // An exception from one service ends the loop. Later services are then not
                // restarted, and the client refresh below does not run.
                await hostedService?.RestartAsync(default);
            }

            // The role is read only after all restarts have completed.
            if (synchronizationSettingsService.GetSynchronizationRole() == SynchronizationRoleEnum.Client)
            {
                synchronizationInternalClientProvider.RefreshInternalClient();
            }
        }

        public async Task StopSynchronizationHostedServicesAsync()
        {
            var synchronizationHostedServices = GetSynchronizationHostedServices();

            foreach (var hostedService in synchronizationHostedServices)
            {
                // default is CancellationToken.None, so a stop begun here cannot be cancelled.
                await hostedService?.StopAsync(default);
            }
        }

        public async Task StartSynchronizationHostedServicesAsync()
        {
            var synchronizationHostedServices = GetSynchronizationHostedServices();

            foreach (var hostedService in synchronizationHostedServices)
            {
                await hostedService?.StartAsync(default);
            }

            if (synchronizationSettingsService.GetSynchronizationRole() == SynchronizationRoleEnum.Client)
            {
                synchronizationInternalClientProvider.RefreshInternalClient();
            }
        }

        private IEnumerable<BaseSynchronizationHostedService> GetSynchronizationHostedServices()
        {
            // Only synchronization hosted services pass the filter, so other hosted services in
            // the application are never started, stopped or restarted by this class. ToList fixes
            // the set before looping.
            var hostedServiceList = serviceProvider.GetServices<IHostedService>().Where(x => x is BaseSynchronizationHostedService).Cast<BaseSynchronizationHostedService>().ToList();
            return hostedServiceList;
        }
    }
}
