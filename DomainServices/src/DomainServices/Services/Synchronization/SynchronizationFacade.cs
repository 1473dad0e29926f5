/*
 * Single entry point that routes synchronization calls to the settings, master, client,
 * master-clients and validation services. Most members pass their arguments and results through
 * unchanged. Two build results of their own. Master info reduces the registered clients to their
 * names. The recent-failure check combines a live broker connection test with the offline
 * connectivity checker's result history.
 */
using DomainServices.Contracts.Administration.SynchronizationClients;
using DomainServices.Contracts.Synchronization;
using DomainServices.Dto.Synchronization;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Interfaces.Synchronization.Internal.ConnectivityCheckerStrategies;
using System.Linq;
using System.Threading.Tasks;

namespace DomainServices.Services.Synchronization
{
    public class SynchronizationFacade : ISynchronizationFacade
    {
        private readonly ISynchronizationSettingsService synchronizationSettingsService;
        private readonly ISynchronizationMasterService synchronizationMasterService;
        private readonly ISynchronizationMasterClientsSubservice synchronizationClientManagementSubservice;
        private readonly ISynchronizationClientService synchronizationClientService;
        private readonly IOfflineSynchronizationClientConnectivityCheckerStrategyResultHistory offlineConnectivityCheckerStrategyResultHistory;
        private readonly ISynchronizationConfigurationValidationService synchronizationConfigurationValidationService;

        public SynchronizationFacade(ISynchronizationSettingsService synchronizationSettingsService,
                                     ISynchronizationMasterService synchronizationMasterService,
                                     ISynchronizationMasterClientsSubservice synchronizationClientManagementSubservice,
                                     ISynchronizationClientService synchronizationClientService, 
                                     IOfflineSynchronizationClientConnectivityCheckerStrategyResultHistory offlineConnectivityCheckerStrategyResultHistory,
                                     ISynchronizationConfigurationValidationService synchronizationConfigurationValidationService)
        {
            this.synchronizationMasterService = synchronizationMasterService;
            this.synchronizationSettingsService = synchronizationSettingsService;
            this.synchronizationClientManagementSubservice = synchronizationClientManagementSubservice;
            this.synchronizationClientService = synchronizationClientService;
            this.offlineConnectivityCheckerStrategyResultHistory = offlineConnectivityCheckerStrategyResultHistory;
            this.synchronizationConfigurationValidationService = synchronizationConfigurationValidationService;
        }

        public async Task ChangeSynchronizationClientMode()
        {
            await synchronizationClientService.ChangeSynchronizationClientMode();
        }

        public SynchronizationClientContract GetSynchronizationClientInfo()
        {
            return synchronizationSettingsService.GetSynchronizationClientInfo();
        }

        public SynchronizationClientModeContract GetSynchronizationClientMode()
        {
            return synchronizationClientService.GetSynchronizationClientMode();
        }

        public async Task<SynchronizationMasterContract> GetSynchronizationMasterInfo()
        {
            var clients = await synchronizationClientManagementSubservice.GetRegisteredClients();
            // Only client names are kept; with no registered clients the contract gets an empty
            // list.
            return new SynchronizationMasterContract(clients.Select(s => s.Name).ToList());
        }

        public async Task<SynchronizationMasterStateContract> GetSynchronizationMasterState()
        {
            return await synchronizationMasterService.GetSynchronizationMasterState();
        }

        public SynchronizationRoleContract GetSynchronizationRoleInfo()
        {
            return synchronizationSettingsService.GetSynchronizationRoleInfo();
        }

        public async Task HandleSynchronizationPing(string clientName)
        {
            await synchronizationMasterService.HandleSynchronizationPing(clientName);
        }

        public async Task<SessionSynchronizationContract> SessionSynchronization(SessionSynchronizationContract sessionSynchronizationContract)
        {
            return await synchronizationMasterService.SynchronizeSessionFromClient(sessionSynchronizationContract);
        }

        public async Task StateSynchronization(SynchronizationClientStateContract synchronizationClientStateContract)
        {
            await synchronizationMasterService.UpdateClientSynchronizationState(synchronizationClientStateContract);
        }

        public async Task<bool> HasAnyClientConnectionFailedRecently()
        {
            // Broker settings are read from the current settings on every call.
            QueueBrokerConnectionSettings brokerSetting = synchronizationSettingsService.GetSynchronizationQueueBrokerConnectionSettings();
            // The validation service rejects incomplete settings before it tries to connect, so
            // missing broker fields count here as a failed connection.
            var connectionToBrokerFailed = !(await synchronizationConfigurationValidationService.ValidateConnectionToRabbit(brokerSetting, false));
            // The broker test always runs. The offline history is consulted only when the broker
            // connection succeeded, because || short-circuits. Either failure makes the result
            // true.
            return connectionToBrokerFailed || offlineConnectivityCheckerStrategyResultHistory.IsAnyFailedResultRecently();
        }
    }
}
