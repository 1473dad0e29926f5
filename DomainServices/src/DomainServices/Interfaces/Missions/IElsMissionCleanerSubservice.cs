/*
 * Declares deletion of mission data for one mission or several, with each call returning an int.
 */
using DomainModel.Entitites;

namespace DomainServices.Interfaces.Missions
{
    public interface IElsMissionCleanerSubservice
    {
        /// <summary>
        /// The single-mission call takes a Mission entity and an int maximum.
        /// </summary>
        Task<int> DeleteElsMissionData(DomainModel.Entitites.Mission mission, int maxNumberOfEntriesThatCanBeDeleted);
        /// <summary>
        /// These overloads accept either a query of ids or an in-memory list.
        /// </summary>
        Task<int> DeleteMultipleMissionData(IQueryable<Guid> missionIds);
        Task<int> DeleteMultipleMissionData(List<Guid> missionIds);
    }
}
