/*
 * Master-side registry of synchronization clients. It handles registration, lookup by id or by
 * name, editing and deletion, and enabling missions per client. It also tracks each client's last
 * notification date, version number, last synchronized event and publish dates. Most members
 * identify a client by name, while a few use its Guid. The grid and dictionary readers feed
 * listings, and the last group starts initial sync and sets the client database state.
 */
using DomainServices.Contracts.Administration.SynchronizationClients;
using DomainServices.Contracts.Synchronization;

namespace DomainServices.Interfaces.Synchronization.Internal.Management;

public interface ISynchronizationMasterClientsManager
{
    /// <summary>
    /// Returns the new client's Guid, which GetClientById, DeleteClient and EditClient take.
    /// </summary>
    Task<Guid> RegisterClient(SynchronizationClientDataContract synchronizationClientDataContract);
    
    Task<List<SynchronizationClientDataContract>> GetRegisteredClients();
    
    Task<SynchronizationClientDataContract> GetClientById(Guid id);

    Task<SynchronizationClientDataContract> GetClientByName(string clientName);

    Task DeleteClient(Guid clientId);

    /// <summary>
    /// Returns the initial queue names of the removed missions, so the caller gets them back for
    /// later queue handling.
    /// </summary>
    Task<IEnumerable<string>> DeleteClientMissionsAndReturnTheirInitialQueueNames(Guid clientId);

    /// <summary>
    /// Unlike the other mutators, this one returns an OperationResultContract rather than a bare
    /// Task.
    /// </summary>
    Task<DomainServices.Contracts.Common.OperationResultContract> EditClient(Guid id, SynchronizationClientDataContract synchronizationClientDataContract);

    /// <summary>
    /// Enable and disable identify the client by name and the mission by Guid.
    /// </summary>
    Task EnableMissionSynchronization(string clientName, Guid missionId);

    Task DisableMissionSynchronization(string clientName, Guid missionId);

    Task<List<Guid>> GetMissionIdsSynchronizedForClient(string clientName);

    Task<List<SynchronizationClientMissionContract>> GetSynchronizedMissionsForClients();

    Task<bool> IsClientInMission(string clientName, Guid missionId);
    
    /// <summary>
    /// Gives the initial queue name for one client and mission pair.
    /// </summary>
    Task<string> GetMissionInitialQueueName(string clientName, Guid missionId);

    Task<bool> IsClientRegistered(string clientName);
    
    Task UpdateClientLastNotificationDate(string clientName, DateTime date);

    Task UpdateClientVersionNumber(string clientName, string versionNumber);

    /// <summary>
    /// eventId is nullable, so it can be set to no event.
    /// </summary>
    Task UpdateClientLastSynchronizedEventId(string clientName, Guid? eventId);

    /// <summary>
    /// Both missionId and date are nullable.
    /// </summary>
    Task UpdateLastPublishedEventDate(string clientName, Guid? missionId, DateTime? date);

    Task UpdateClientLastPublishedGlobalEventDate(string clientName, DateTime? date);

    Task<DateTime?> GetLastPublishedEventDate(string clientName);

    /// <summary>
    /// Synchronous, unlike the other readers here.
    /// </summary>
    DateTime? GetLastGeneratedEventDate();

    /// <summary>
    /// missionId is nullable, matching UpdateLastPublishedEventDate above.
    /// </summary>
    Task<Guid?> GetLastSynchronizedEventId(string clientName, Guid? missionId);

    /// <summary>
    /// Takes a whole mission-to-event-id map at once, the same shape
    /// ISynchronizationClientMissionStateManager returns.
    /// </summary>
    Task TryUpdateManyMissionSynchronizationStates(string clientName, Dictionary<Guid, Guid?> state);

    Task<List<SynchronizationClientGridContract>> GetSynchronizationClientsDataForGrid();

    Task<List<SynchronizationClientGridMissionContract>> GetSynchronizationClientsMissionsDataForGrid(Guid clientId);

    /// <summary>
    /// Maps client ids to strings.
    /// </summary>
    Task<Dictionary<Guid, String>> GetSynchronizationClientsIdsDictionary();

    Task<List<Guid>> GetAllRegisteredClientsIds();

    Task ChangeClientSyncState(string name, global::Common.Enums.ClientGenerateEventsModeEnum mode);

    Task SetClientUpToDate(string client);

    /// <summary>
    /// EmitResetClientDataBaseEvent takes a client id, while StartInitialSync takes a reset
    /// contract.
    /// </summary>
    Task EmitResetClientDataBaseEvent(Guid clientId);
    Task StartInitialSync(ResetClientDataBaseContract contract);
    Task ActiveClient(string name);
    Task SetClientDBState(string name, Enums.ClientDataBaseState generatingEvents);
}
