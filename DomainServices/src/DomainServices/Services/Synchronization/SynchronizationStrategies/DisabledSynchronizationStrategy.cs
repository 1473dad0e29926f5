/*
 * Strategy used when synchronization is turned off. It reports synchronization as disabled and
 * returns empty client and mission lists for every query without reading any data.
 */
using DomainServices.Interfaces.Synchronization.SynchronizationStrategies;

namespace DomainServices.Services.Synchronization.SynchronizationStrategies;

public class DisabledSynchronizationStrategy : ISynchronizationStrategy
{
    public  Task<List<string>> GetClientNamesForNewMissionSynchronization(Guid missionId)
    {
        return Task.FromResult(new List<string>());
    }

    public Task<List<Guid>> GetMissionsIdsForClient(string clientName)
    {
        return Task.FromResult(new List<Guid>());
    }

    public Task<bool> IsSynchronizationEnabled()
    {
        return Task.FromResult(false);
    }
}
