/*
 * Declares two updates that apply an FMS contract to a mission resource the caller has already
 * loaded: one changes the mission and working status, the other only the working status.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.Mission.Resources;

namespace DomainServices.Interfaces.Resources;

public interface IResourceFMSLogicSubservice
{
    Task UpdateMissionResourceMissionAndWorkingStatus(UpdateMissionResourceByFMSContract contract, MissionResource missionResource, DateTime? dateModified = null);
    Task UpdateMissionResourceWorkingStatus(UpdateMissionResourceByFMSContract contract, MissionResource missionResource, DateTime? dateModified = null);
}
