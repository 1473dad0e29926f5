/*
 * Declares resetting a mission resource's mission time, which returns a result contract, and
 * updating its mission activity from a check contract on an entity the caller has loaded.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.Mission.Resources;

namespace DomainServices.Interfaces.Resources;

public interface IResourceMissionActivitySubservice
{
    Task<ResetMissionTimeResourceContract> ResetMissionTime(Guid missionResourceId, DateTime? dateModified = null, bool ignorePermissions = false);
    Task UpdateResourceMissionActivity(CheckResourceMissionActivityContract contract, MissionResource missionResource);
}
