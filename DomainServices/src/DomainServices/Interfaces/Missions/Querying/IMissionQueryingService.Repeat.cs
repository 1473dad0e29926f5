/*
 * Builds mission queries in stages: a base query, a filtered one, a filtered and sorted one, and
 * sorting applied to an existing query. Results are IQueryable, so nothing runs until they are
 * enumerated.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.Missions;

namespace DomainServices.Interfaces.Missions.Querying
{
    public interface IMissionQueryingService
    {
        IQueryable<Mission> GetBaseQuery(bool excludeDeleted, bool isMultiMission = false, bool shouldFetchProvisionalMissions = false);
        Task<IQueryable<Mission>> GetFilteredQuery(GetMissionQueryContract missionQueryContract, bool shouldFetchProvisionalMissions = false);
        Task<IQueryable<Mission>> GetFilteredAndSortedQuery(GetMissionQueryContract missionQueryContract);
        IQueryable<Mission> GetSortedQuery(IQueryable<Mission> missions, GetMissionQueryContract missionQueryContract);
    }
}
