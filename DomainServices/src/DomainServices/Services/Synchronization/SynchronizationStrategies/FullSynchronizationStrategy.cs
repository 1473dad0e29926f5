/*
 * Strategy that synchronizes every mission with every active client. For a new mission it returns
 * the names of all active master clients unless the mission has a delete date. For any client it
 * returns the ids of all missions that have no delete date.
 */
using DomainModel.Entitites;
using DomainServices.Interfaces.Synchronization.SynchronizationStrategies;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Synchronization.SynchronizationStrategies;

public class FullSynchronizationStrategy : ISynchronizationStrategy
{
    private readonly IRepository<Mission> missionsRepository;
    private readonly IRepository<SynchronizationMasterClient> synchronziationServerClientsRepository;
    public FullSynchronizationStrategy(IRepository<Mission> missionsRepository, IRepository<SynchronizationMasterClient> synchronziationServerClientsRepository)
    {
        this.missionsRepository = missionsRepository;
        this.synchronziationServerClientsRepository = synchronziationServerClientsRepository;
    }

    public async Task<List<string>> GetClientNamesForNewMissionSynchronization(Guid missionId)
    {
        var mission =  missionsRepository.GetFirstOrDefault(m => m.Id == missionId);

        // A mission that is already deleted is sent to no client, so the result is an empty list.
        if (mission.DeleteDate.HasValue)
            return new List<string>();
        var isActive = true;
        return await synchronziationServerClientsRepository.GetMany(x => x.IsActive == isActive).Select(a=> a.Name).ToListAsync();
    }

    public async Task<List<Guid>> GetMissionsIdsForClient(string clientName)
    {
        // clientName is not used, so every client gets the same list of ids of missions that are
        // not deleted.
        return await missionsRepository.GetMany(a => a.DeleteDate == null).Select(a=>a.Id).ToListAsync();
    }

    public Task<bool> IsSynchronizationEnabled()
    {
        return Task.FromResult(true);
    }

    public Task<bool> ShouldSynchronizeMission(DomainServices.Dto.Synchronization.Mission.MissionInfoDto missionInfoDto)
    {
        // Accepts every mission without looking at the DTO.
        return Task.FromResult(true);
    }
}
