/*
 * Handles the messages of a mission that the URL addresses by external id. Filtered reads and
 * posts are inherited from BaseFilteredMissionGetPostController with MessageFilterModel. The class
 * adds two PUT actions that share one sequence: decode the external id, resolve the mission id
 * with GetMissionId, check CanEditMission, and only then call the service with the resolved Guid.
 */
using MiviZo.RestApi.Contracts.Message;
using MiviZo.RestApi.Controllers.Base;
using MiviZo.RestApi.FilterModels;
using MiviZo.RestApi.Interfaces;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Missions;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;
using Common.Exceptions;
using Framework.DataAccess.DataContext.Repositories;

namespace MiviZo.RestApi.Controllers;

[Route($"api/v{{version:apiVersion}}/{RestApiConstants.RestApiPath}/mission/externalid/{{missionExternalId}}/message")]
[ApiController]
[ApiVersion("1.0")]
public class ExternalMessageController : BaseFilteredMissionGetPostController<IMessageRestApiService, MessageRestApiContract, MessageFilterModel>
{
    public ExternalMessageController(IMessageRestApiService service, 
        IRepository<Mission> missionRepository, IRepository<ElsMissionTakeOverHistory> 
        elsMissionTakeOverHistoryRepository, IMissionService missionService) 
        : base(service, missionRepository, elsMissionTakeOverHistoryRepository, missionService)
    {

    }

    [HttpPut()]
    [Authorize]
    [SwaggerResponse(200)]
    [SwaggerResponse(400, null, typeof(CX5BadRequestObjectResult))]
    [SwaggerResponse(401, description: "Unauthorized")]
    [SwaggerResponse(500, null, typeof(ServerErrorResult))]
    [SwaggerResponse(404, null, typeof(string))]
    public async Task<ActionResult<OperationResultContract>> Update(MessageUpdateRestApiContract contract, Guid? missionId, string missionExternalId)
    {
        // The external id is decoded before it is used to resolve the mission.
        missionExternalId = UrlParameterDecode(missionExternalId);
        // missionId is not part of this route template, so any value comes from elsewhere in the
        // request; the resolved id replaces the parameter for the rest of the action.
        missionId = GetMissionId(missionId, missionExternalId);

        // Because && short-circuits, CanEditMission runs only when an id was resolved. Both an
        // unresolved mission and a failed edit check lead to the same result, so a caller cannot
        // tell the two cases apart.
        if (missionId != null && await CanEditMission(missionId.Value))
        {
            OperationResultContract result = await service.Update(contract, missionId.Value);

            return (result);
        }
        else
        {
            // The failure is sent in the body as an OperationResultContract built with false, not
            // as an HTTP error status.
            return (new OperationResultContract(false, "Mission not found!"));
        }
    }

    [HttpPut("change-processing-status")]
    [Authorize]
    [SwaggerResponse(200)]
    [SwaggerResponse(400, null, typeof(CX5BadRequestObjectResult))]
    [SwaggerResponse(401, description: "Unauthorized")]
    [SwaggerResponse(404, null, typeof(string))]
    [SwaggerResponse(500, null, typeof(ServerErrorResult))]
    public async Task<ActionResult<OperationResultContract>> ChangeProcessingStatus(MessageStatusProcessingRestApiContract contract, Guid? missionId, string missionExternalId)
    {
        missionExternalId = UrlParameterDecode(missionExternalId);
        missionId = GetMissionId(missionId, missionExternalId);

        // Uses the same resolve-then-check guard as Update before the processing status is
        // changed.
        if (missionId != null && await CanEditMission(missionId.Value))
        {
            OperationResultContract result = await service.ChangeProcessingStatus(contract, missionId.Value);

            return (result);
        }
        else
        {
            return (new OperationResultContract(false, "Mission not found!"));
        }
    }
}
