/*
 * Runs the document-archive event generation service once per call inside the caller's scope, then
 * waits two seconds. A static flag, shared by all instances, reports the service as working from
 * the start of the call until it ends. The flag is cleared in a finally block, so a failing run
 * still resets it, and the stop action clears it as well.
 */
using Common.Enums;
using Common.Logging;
using DomainServices.Interfaces.HostedService;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Services.HostedService;
using Microsoft.Extensions.DependencyInjection;

namespace Services.HostedServices
{
    public class SynchronizationDocumentArchiveEventGenerationHostedService : BaseSynchronizationHostedService
    {
        /// <summary>
        /// Static, so every instance reports the same status.
        /// </summary>
        private static bool workingStatus = false;

        public SynchronizationDocumentArchiveEventGenerationHostedService(
            IHostedServiceSiteClaimsProvider claimsProvider,
            ILogger logger, IServiceProvider serviceProvider) : base(claimsProvider, logger, serviceProvider)
        {
        }

        public override bool IsHostedServiceWorking()
        {
            return workingStatus;
        }

        public override async Task StartSynchronizationHostedServiceAction(IServiceScope scope)
        {
            var synchronizationSettingsService = scope.ServiceProvider.GetRequiredService<ISynchronizationSettingsService>();

            workingStatus = true;

            try
            {
                var synchronizationEventGenerationService = scope.ServiceProvider.GetRequiredService<ISynchronizationDocumentArchiveEventGenerationService>();
                await synchronizationEventGenerationService.Run();
                // The pause happens while the flag is still set, so the service reports working
                // during it.
                await Task.Delay(TimeSpan.FromMilliseconds(2000));
            }
            finally
            {
                workingStatus = false;
            }

        }

        public override async Task StopSynchronizationHostedServiceAction()
        {
            workingStatus = false;
        }
    }
}
