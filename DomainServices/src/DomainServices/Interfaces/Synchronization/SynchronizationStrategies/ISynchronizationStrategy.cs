/*
 * Supplies mission ids for a client name, client names for a new mission id, and whether
 * synchronization is enabled at all.
 */
namespace DomainServices.Interfaces.Synchronization.SynchronizationStrategies;

public interface ISynchronizationStrategy
{
    Task<List<Guid>> GetMissionsIdsForClient(string clientName);
    Task<List<string>> GetClientNamesForNewMissionSynchronization(Guid missionId);
    Task<bool> IsSynchronizationEnabled();
}
