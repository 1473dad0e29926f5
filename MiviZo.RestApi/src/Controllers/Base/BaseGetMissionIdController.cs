/*
 * Turns a mission reference, given as a Guid or as an external id string, into a mission Guid for
 * derived controllers. It returns null when no mission matches, or when an Els mission is being
 * taken over or deleted. It also forwards edit-permission checks to the mission service.
 */
using MiviZo.RestApi.Contracts.Base;
using MiviZo.RestApi.Interfaces;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Interfaces.Missions;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;

namespace MiviZo.RestApi.Controllers.Base;

public abstract class BaseGetMissionIdController(
    IRepository<Mission> missionRepository, 
    IRepository<ElsMissionTakeOverHistory> elsMissionTakeOverHistoryRepository,
    IMissionService missionService) : BaseRestApiController
{
    private readonly IRepository<Mission> missionRepository = missionRepository;
    private readonly IRepository<ElsMissionTakeOverHistory> elsMissionTakeOverHistoryRepository = elsMissionTakeOverHistoryRepository;
    protected readonly IMissionService missionService = missionService;

    /// <summary>
    /// When missionId is given, missionExternalId is ignored. SingleOrDefault throws if more than
    /// one mission matches the key.
    /// </summary>
    protected Guid? GetMissionId(Guid? missionId, string missionExternalId)
    {
        Mission? mission = null;
        if (missionId is not null)
            mission = missionRepository.GetAll().SingleOrDefault(o => o.Id == missionId);
        else if(!string.IsNullOrEmpty(missionExternalId))
            mission = missionRepository.GetAll().SingleOrDefault(o => o.ExternalId == missionExternalId); 

        if (mission != null)
        {
            // Els missions in a transitional state resolve to null, so callers treat them as not
            // found.
            if (mission.MissionCategory == MissionCategoryEnum.Els && mission.IsElsBeingTakenover)
                return null;

            if (mission.MissionCategory == MissionCategoryEnum.Els && mission.IsElsBeingDeleted)
                return null;

            // The history query filters on this mission's own id. It yields that id when one row
            // exists, the default when none, and throws when there are several.
            if(mission.MissionCategory == MissionCategoryEnum.Els && mission.IsElsTakenover)
                return (from o in elsMissionTakeOverHistoryRepository.GetMany(o => o.MissionId == mission.Id) select o.MissionId).SingleOrDefault();

            return mission.Id;
        }
        return null;
    }

    /// <summary>
    /// Passing an empty string disables the external-id branch, so only the Guid is looked up.
    /// </summary>
    protected Guid? GetMissionId(Guid? missionId)
    {
        return GetMissionId(missionId, string.Empty);
    }

    protected async Task<bool> CanEditMission(Guid missionId)
    {
        return await missionService.CanEditMission(missionId);
    }
}
