/*
 * Master-side synchronization contract. It covers connection setup with an optional forced reset,
 * enabling synchronization with or without running creators, and registering, editing and removing
 * clients. It also handles session and state updates from clients, grid data queries, and queue
 * clearing and reset operations. Results vary between OperationResultContract, plain booleans and
 * dedicated result contracts.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DomainServices.Contracts.Administration.SynchronizationClients;
using DomainServices.Contracts.Administration.SynchronizationConfiguration;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal.Events;

namespace DomainServices.Interfaces.Synchronization
{
    public interface ISynchronizationMasterService
    {
        /// <summary>
        /// forceReset defaults to false.
        /// </summary>
        Task InitializeMasterConnection(
            bool forceReset = false
        );

        /// <summary>
        /// shouldRunCreators has no default, so each caller chooses explicitly.
        /// </summary>
        Task EnableSynchronization(
            bool shouldRunCreators
        );

        Task<AddOperationResultContract> RegisterClient(
            SynchronizationClientDataContract client);

        Task<OperationResultContract> EditClient(
            Guid id,
            SynchronizationClientDataContract client);

        Task<OperationResultContract> RemoveClients(
            ListIdsContract ids);

        Task CheckForConnectivity();

        Task<SessionSynchronizationContract> SynchronizeSessionFromClient(
            SessionSynchronizationContract sessionSynchronizationContract);

        /// <summary>
        /// Returns an IEventTransactionScope from the internal events namespace.
        /// </summary>
        IEventTransactionScope BeginEventTransaction();

        Task HandleSynchronizationPing(
            string clientName);

        Task UpdateClientSynchronizationState(
            SynchronizationClientStateContract synchronizationClientStateContract);

        Task<SynchronizationMasterStateContract> GetSynchronizationMasterState();

        Task<List<SynchronizationClientGridContract>> GetSynchronizationClientsDataForGrid();

        /// <summary>
        /// Mission rows for the grid, for one client id.
        /// </summary>
        Task<List<SynchronizationClientGridMissionContract>>
            GetSynchronizationClientsMissionsDataForGrid(
                Guid clientId
            );

        Task<bool> CheckIfClientIsRegistered(
            string clientName);

        Task DeleteRabbitConnection();

        /// <summary>
        /// Takes a client name and returns a boolean outcome.
        /// </summary>
        Task<bool> SyncNonAckEvents(string clientName);

        /// <summary>
        /// Returns a dedicated result contract, unlike the boolean clear and reset operations
        /// below.
        /// </summary>
        Task<ResetMasterSynchronizationResultContract> RunResetSynchronizationIfNotStarted();

        Task<bool> ClearSynchronizationQueues();

        Task<bool> EmitResetClientDataBaseEvent(
            Guid clientId
        );

        Task<bool> ResetRabbitMQSynchronization();
    }
}
