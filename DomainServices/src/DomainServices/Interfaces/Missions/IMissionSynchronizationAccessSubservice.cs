/*
 * Takes a query of missions and asynchronously returns a query filtered by synchronization access.
 */
using DomainModel.Entitites;

namespace DomainServices.Interfaces.Missions;
using Mission = DomainModel.Entitites.Mission;

public interface IMissionSynchronizationAccessSubservice
{
    Task<IQueryable<Mission>> FilterMissionBySynchronizationAccess(IQueryable<Mission> missions);
}
