/*
 * Job that asks the synchronization client service to update its synchronization progress each
 * time it runs; it keeps no state of its own.
 */
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal;
using System.Threading.Tasks;

namespace DomainServices.Services.Synchronization
{
    public class SynchronizationClientNotifierJob : ISynchronizationClientNotifierJob
    {
        private readonly ISynchronizationClientService synchronizationClientService;

        public SynchronizationClientNotifierJob(ISynchronizationClientService synchronizationClientService)
        {
            this.synchronizationClientService = synchronizationClientService;
        }

        public async Task Run()
        {
            await synchronizationClientService.UpdateSynchronizationProgress();
        }
    }
}
