/*
 * Handles client-side synchronization management requests by checking them against the locally
 * configured client name and acting on this client's personal queue. A mission-access contract is
 * forwarded to the mission access subservice only when it names this client. Disabling realtime
 * global synchronization stops consumption on the personal queue, whose name is derived from the
 * client name. Both private helpers read the client info from the settings service on every call,
 * so a changed client name takes effect on the next request without rebuilding the service.
 */
using DomainServices.Contracts.Synchronization.DepartmentStations;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Interfaces.Synchronization.Internal.Management;
using DomainServices.Repositories;
using DomainServices.Services.Synchronization.Helpers;
using System;
using System.Threading.Tasks;

namespace DomainServices.Services.Synchronization
{
    public class SynchronizationClientManagementService : ISynchronizationClientManagementService
    {
        private readonly ISynchronizationQueueManager synchronizationClientQueueManager;
        private readonly ISynchronizationSettingsService synchronizationSettingsService;
        private readonly ISynchronizationClientMissionAccessSubservice synchronizationClientMissionAccessSubservice;
        private readonly ISynchronizationClientStateManager synchronizationClientStateManager;

        public SynchronizationClientManagementService(
            ISynchronizationQueueManager synchronizationClientQueueManager,
            ISynchronizationSettingsService synchronizationSettingsService,
            ISynchronizationClientMissionAccessSubservice synchronizationClientAvailableDepartmentStationSubservice,
            ISynchronizationClientStateManager synchronizationClientStateManager)
        {
            this.synchronizationClientQueueManager = synchronizationClientQueueManager;
            this.synchronizationSettingsService = synchronizationSettingsService;
            this.synchronizationClientMissionAccessSubservice = synchronizationClientAvailableDepartmentStationSubservice;
            this.synchronizationClientStateManager = synchronizationClientStateManager;
        }

        public async Task SetMissionAccess(SynchronizationSetClientMissionAccessContract contract)
        {
            // The names are compared with C# string equality, which is exact and case-sensitive. A
            // contract addressed to any other client name is ignored without error.
            var clientName = GetClientName();
            if (contract.SynchronizationClientName == clientName)
                await synchronizationClientMissionAccessSubservice.Process(contract);
        }

        public async Task DisableRealtimeGlobalSynchronization()
        {
            // The queue name is worked out again from the current client name, so the queue that
            // stops consuming follows the configuration as it is at the moment of the call.
            await synchronizationClientQueueManager.DisableConsumingOnQueue(GetPersonalQueueName());
        }

        public async Task EnableInitialGlobalSynchronization(string queueName)
        {
        }

        public async Task EnableMissionClientInitialSynchronization(Guid missionId, string initialMissionQueueName)
        {
            // An empty string is rejected with ArgumentNullException just as null is.
            if (string.IsNullOrEmpty(initialMissionQueueName))
            {
                throw new ArgumentNullException(nameof(initialMissionQueueName));
            }
        }

        public Task EnableMissionClientRealtimeSynchronization(Guid missionId)
        {
            return Task.CompletedTask;
        }

        public async Task EnableRealtimeGlobalSynchronization()
        {
        }

        private string GetClientName()
        {
            // Client info is fetched fresh on every call rather than cached in this service.
            var configuration = synchronizationSettingsService.GetSynchronizationClientInfo();

            return configuration.ClientName;
        }
        private string GetPersonalQueueName()
        {
            var configuration = synchronizationSettingsService.GetSynchronizationClientInfo();

            // Naming goes through SynchronizationNamingHelper, so any caller that uses the helper
            // derives the same queue name from a given client name.
            var queueName = SynchronizationNamingHelper.GetPersonalQueueName(configuration.ClientName);

            return queueName;
        }
    }
}
