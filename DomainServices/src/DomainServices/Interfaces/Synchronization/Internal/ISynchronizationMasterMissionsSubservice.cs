/*
 * Master-side per-mission client state. It enables or disables a mission for a named client,
 * applies a client state contract, switches a client to syncing unacknowledged events, and queries
 * mission grid rows for a client id. It also generates active mission data.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DomainServices.Contracts.Administration.SynchronizationClients;
using DomainServices.Contracts.Synchronization;

namespace DomainServices.Interfaces.Synchronization.Internal
{
    public interface ISynchronizationMasterMissionsSubservice
    {
        Task SynchronizeMissionForClient(
            string clientName,
            Guid missionId);

        Task DisableMissionSynchronizationForClient(
            string clientName,
            Guid missionId);

        Task UpdateMissionClientState(
            SynchronizationClientStateContract stateContract);

        Task UpdateClientStateToSyncNonAckEvents(string clientName);

        Task<List<SynchronizationClientGridMissionContract>>
            GetSynchronizationClientsMissionsDataForGrid(
                Guid clientId
            );

        Task GenerateActiveMissionsData();
    }
}
