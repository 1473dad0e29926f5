/*
 * Declares internal map operations for a mission: leaving maps for the current user or for all
 * users, generating an online map, and assigning maps to the mission department.
 */
using DomainServices.Dto.Synchronization.Mission;

namespace DomainServices.Interfaces.Missions
{
    internal interface IMissionMapSubservice
    {
        Task ExitCurrentUserMapsInMission(Guid missionId);
        Task ExitAllMapsInMission(Guid missionId);
        /// <summary>
        /// Every parameter after missionId is optional: shouldEmitEvent defaults to false and the
        /// rest default to null.
        /// </summary>
        Task<MissionCreatedMapInfoDto> AutoGenerateOnlineMapWhenNeeded(Guid missionId, Guid? createdMapId = null, DateTime? createdMapDateCreated = null, Guid? basemapId = null, bool shouldEmitEvent = false);
        Task AssignMissionMapsToMissionDepartment(Guid missionId);

    }
}
