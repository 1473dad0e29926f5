/*
 * Starts the synchronization connection for this node's role, as the action the base
 * synchronization loop calls on each pass. A static working flag is claimed under a lock before
 * starting and released after a 10-second pause or on error, which keeps overlapping passes out.
 * Errors are wrapped and logged, not rethrown, so the base loop keeps running.
 */
using System;
using System.Threading.Tasks;
using Common.Logging;
using DomainServices.Exceptions.SynchronizationExceptions;
using DomainServices.Interfaces.HostedService;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Services.Synchronization;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

namespace DomainServices.Services.HostedService
{
    public class SynchronizationHostedService : BaseSynchronizationHostedService
    {
        /// <summary>
        /// Static, so every instance shares the flag. The base class reads it through
        /// IsHostedServiceWorking.
        /// </summary>
        private static bool SynchronizationHostedServiceWorkingStatus = false;
        private readonly object lockObject = new object();

        public SynchronizationHostedService(
            IHostedServiceSiteClaimsProvider claimsProvider,
            ILogger logger,
            IServiceProvider serviceProvider)
            : base(claimsProvider, logger, serviceProvider)
        {
        }

        public override async Task StartSynchronizationHostedServiceAction(IServiceScope scope)
        {
            await StartSynchronization(scope);
        }

        public override async Task StopSynchronizationHostedServiceAction()
        {
            await StopSynchronization();
        }

        public override bool IsHostedServiceWorking()
        {
            return SynchronizationHostedServiceWorkingStatus;
        }

        private async Task StartSynchronization(IServiceScope scope)
        {
            // The check and the set happen as one step under the lock, so two calls on this
            // instance cannot both claim the flag. The second caller returns without doing
            // anything.
            lock (lockObject)
            {
                if (!SynchronizationHostedServiceWorkingStatus)
                {
                    SynchronizationHostedServiceWorkingStatus = true;
                }
                else { return; }
            }

            try
            {
                var synchronizationSettingsService = scope.ServiceProvider.GetRequiredService<ISynchronizationSettingsService>();
                // Client starts the client connection and Master starts the master connection with
                // false. Any other role does nothing but still waits the 10 seconds.
                switch (synchronizationSettingsService.GetSynchronizationRole())
                {
                    case global::Common.Enums.EntityEnums.SynchronizationRoleEnum.Client:
                        var synchronizationClientService = scope.ServiceProvider.GetRequiredService<ISynchronizationClientService>();
                        await synchronizationClientService.InitializeClientConnection();
                        break;
                    case global::Common.Enums.EntityEnums.SynchronizationRoleEnum.Master:
                        var synchronizationMasterService = scope.ServiceProvider.GetRequiredService<ISynchronizationMasterService>();
                        await synchronizationMasterService.InitializeMasterConnection(false);
                        break;
                }
                // The delay takes no cancellation token, and the flag stays set until it ends.
                await Task.Delay(10000);
                SynchronizationHostedServiceWorkingStatus = false;
            }
            catch (Exception ex)
            {
                // The flag is cleared on failure too, so the next pass is not blocked. The
                // exception is logged and goes no further.
                SynchronizationHostedServiceWorkingStatus = false;
                logger.Error(new SynchronizationException(message: "Error in SynchronizationHostedService", innerException: ex));
            }
        }

        private Task StopSynchronization()
        {
            // Only clears the flag, which lets the next base pass start. It does not interrupt an
            // initialization already running.
            SynchronizationHostedServiceWorkingStatus = false;
            return Task.CompletedTask;
        }
    }
}
