/*
 * Runs, as a synchronization hosted service, a periodic connectivity check. A client node checks
 * whether it can reach the master, and any other role runs the master's own connectivity check.
 * The base loop calls the start action. A static working flag, set for the duration of each check
 * plus a 10-second pause, makes the base loop skip new passes while one is active. Expected
 * communication failures are ignored, and all other errors are logged without stopping the loop.
 */
using System;
using System.Threading.Tasks;
using Common.Exceptions;
using Common.Logging;
using DomainServices.Exceptions.InternalCommunicationExceptions;
using DomainServices.Exceptions.SynchronizationExceptions;
using DomainServices.Interfaces.HostedService;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Services.Synchronization;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

namespace DomainServices.Services.HostedService
{
    public class OfflineHostedService : BaseSynchronizationHostedService, IHostedService
    {
        /// <summary>
        /// Static, so the flag is shared by every instance of this service in the process.
        /// </summary>
        private static bool OfflineHostedServiceWorkingStatus = false;
        private ISynchronizationRabbitProvider synchronizationRabbitProvider;

        public OfflineHostedService(
            IHostedServiceSiteClaimsProvider claimsProvider,
            ILogger logger,
            ISynchronizationRabbitProvider synchronizationRabbitProvider,
            IServiceProvider serviceProvider)
            : base(claimsProvider, logger, serviceProvider)
        {
            this.synchronizationRabbitProvider = synchronizationRabbitProvider;
        }

        public override async Task StartSynchronizationHostedServiceAction(IServiceScope scope)
        {
            // While this is true, the base class's start check returns false and StopAsync treats
            // the service as working.
            OfflineHostedServiceWorkingStatus = true;
            try
            {
                await CheckForOnline(scope);
                // This delay takes no cancellation token, so each pass lasts at least 10 seconds
                // even during shutdown.
                await Task.Delay(10000);
            }
            finally
            {
                // The finally block clears the flag even when the check throws, so a failed pass
                // never blocks later ones.
                OfflineHostedServiceWorkingStatus = false;
            }
        }

        public override async Task StopSynchronizationHostedServiceAction()
        {
            await StopOfflineChecking();
        }

        public override bool IsHostedServiceWorking()
        {
            return OfflineHostedServiceWorkingStatus;
        }

        private async Task CheckForOnline(IServiceScope scope)
        {
            try
            {
                var synchronizationSettingsService = scope.ServiceProvider.GetRequiredService<ISynchronizationSettingsService>();

                // Only the Client role is treated specially. Master and every other role go
                // through the master connectivity check.
                if (synchronizationSettingsService.GetSynchronizationRole() == global::Common.Enums.EntityEnums.SynchronizationRoleEnum.Client)
                {
                    var synchronziationClientService = scope.ServiceProvider.GetRequiredService<ISynchronizationClientService>();
                    await synchronziationClientService.CheckForMasterConnectivity();
                }
                else
                {
                    var synchronziationMasterService = scope.ServiceProvider.GetRequiredService<ISynchronizationMasterService>();
                    await synchronziationMasterService.CheckForConnectivity();
                }
            }
            catch (InternalCommunicationException) { }
            catch (Exception ex)
            {
                logger.Error(new SynchronizationException(message: "Error in OfflineHostedService", innerException: ex));
            }
        }

        private Task StopOfflineChecking()
        {
            // Only clears the flag. Nothing in this class cancels a check that is already in
            // flight.
            OfflineHostedServiceWorkingStatus = false;
            return Task.CompletedTask;
        }
    }
}
