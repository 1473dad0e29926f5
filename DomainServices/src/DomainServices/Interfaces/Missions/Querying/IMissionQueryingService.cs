using DomainModel.Entitites;
using DomainServices.Contracts.Missions;
using Framework.DataAccess.DataContext.Repositories;
using System.Linq;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Missions.Querying
{
    using Mission = DomainModel.Entitites.Mission;
    /// <summary>
    /// Contract for building mission queries; every method returns a deferred IQueryable, so
    /// nothing runs against the database until the caller enumerates it.
    /// </summary>
    public interface IMissionQueryingService
    {
        /// <summary>
        /// Dohvataju se svi filtrirani rezultati po inputima i mfa konfiguraciji za ovu misiju
        /// </summary>
        Task<IQueryable<Mission>> GetFilteredQuery(GetMissionQueryContract missionQueryContract, bool shouldFetchProvisionalMissions = false);

        /// <summary>
        /// Dohvataju se svi filtrirani i soritani rezultati po inputima i mfa konfiguraciji za ovu misiju
        /// </summary>  
        Task<IQueryable<Mission>> GetFilteredAndSortedQuery(GetMissionQueryContract missionQueryContract);

        /// <summary>
        /// Returns the query unchanged when no sort column resolves or the column has no mapping.
        /// </summary>
        IQueryable<Mission> GetSortedQuery(IQueryable<Mission> query, GetMissionQueryContract missionQueryContract);

        /// <summary>
        /// Missions being taken over or deleted are always excluded, whatever the flags say.
        /// </summary>
        IQueryable<Mission> GetBaseQuery(bool excludeDeleted, bool isMultiMission, bool shouldFetchProvisionalMissions = false);
    }
}
