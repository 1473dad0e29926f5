/*
 * Strategy in which only missions that the master marks as synchronized are shared. A newly
 * created mission is not pushed to any client, so the client list is empty. The mission list for a
 * client, or for a new client, comes from the master missions manager's synchronized missions.
 */
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal.Management;
using DomainServices.Interfaces.Synchronization.SynchronizationStrategies;

namespace DomainServices.Services.Synchronization.SynchronizationStrategies;

public class SelectiveSynchronizationStrategy : ISynchronizationStrategy
{
    private readonly ISynchronizationMasterMissionsManager synchronizationMasterMissionManager;
    private readonly ISynchronizationSettingsService synchronizationSettingsService;

    public SelectiveSynchronizationStrategy(ISynchronizationMasterMissionsManager synchronizationMasterMissionManager,
        ISynchronizationSettingsService synchronizationSettingsService)
    {
        this.synchronizationMasterMissionManager = synchronizationMasterMissionManager;
        this.synchronizationSettingsService = synchronizationSettingsService;
    }
    
    public Task<List<string>> GetClientNamesForNewMissionSynchronization(Guid missionId)
    {
        return Task.FromResult(new List<string>());
    }

    public async Task<List<Guid>> GetMissionForNewClient()
    {
        // Same result as GetMissionsIdsForClient, because both return the master's synchronized
        // missions.
        return await synchronizationMasterMissionManager.GetSynchronizedMissions();
    }

    public async Task<List<Guid>> GetMissionsIdsForClient(string clientName)
    {
        // The client name is ignored, so every client receives the same synchronized mission ids.
        return await synchronizationMasterMissionManager.GetSynchronizedMissions();
    }

    public Task<bool> IsSynchronizationEnabled()
    {
        // Always returns true, even when the synchronized mission list is empty.
        return Task.FromResult(true);
    }
}
