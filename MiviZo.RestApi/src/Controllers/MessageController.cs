/*
 * Adds message update, processing status change, viewed marking, forwarding and receiver-role
 * lookup to a mission-scoped message controller whose other actions come from its generic filtered
 * base. Each action first replaces the bound missionId with the result of the base class's
 * GetMissionId. All but the receiver-role lookup then await CanEditMission before calling the
 * message service. When no id results or editing is refused, the action returns a failed
 * OperationResultContract or null instead of calling the service.
 */
using MiviZo.RestApi.Contracts.Message;
using MiviZo.RestApi.Controllers.Base;
using MiviZo.RestApi.FilterModels;
using MiviZo.RestApi.Interfaces;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Common.Exceptions;
using Microsoft.AspNetCore.Http;
using DomainServices.Interfaces.Missions;
using DomainServices.Contracts.Messages;
using System.Collections.Generic;

namespace MiviZo.RestApi.Controllers
{
    [ApiController]
    [ApiVersion("1.0")]
    [Route("api/v{version:apiVersion}/rest-api/mission/{missionId}/message")]
    public class MessageController : BaseFilteredMissionGetPostController<IMessageRestApiService, MessageRestApiContract, MessageFilterModel>
    {
        /// <summary>
        /// All four dependencies go to the base class; the message service used below is reached
        /// through the base class's service member.
        /// </summary>
        public MessageController(IMessageRestApiService service,
            IRepository<Mission> missionRepository,
            IRepository<ElsMissionTakeOverHistory> elsMissionTakeOverHistoryRepository,
            IMissionService missionService) :base(service, missionRepository, elsMissionTakeOverHistoryRepository, missionService)
        {
        }

        /// <summary>
        /// Update Message
        /// </summary>
        [Authorize]
        [HttpPut]
        [SwaggerResponse(StatusCodes.Status200OK)]
        [SwaggerResponse(StatusCodes.Status400BadRequest, type: typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(StatusCodes.Status401Unauthorized, Description = "Unauthorized")]
        [SwaggerResponse(StatusCodes.Status404NotFound, type: typeof(string))]
        [SwaggerResponse(StatusCodes.Status500InternalServerError, type: typeof(ServerErrorResult))]
        public async Task<ActionResult<OperationResultContract>> Update(MessageUpdateRestApiContract contract, Guid? missionId)
        {
            // The value from GetMissionId, not the raw route value, is what gets checked and used,
            // and it may be null.
            missionId = GetMissionId(missionId);

            // The null test comes first, so CanEditMission is only awaited with a real Guid. A
            // missing id and a refused edit lead to the same failure result.
            if (missionId is not null && await CanEditMission((Guid)missionId))
                    return await service.Update(contract, (Guid)missionId);

            // The failed OperationResultContract is returned as the normal response body, not as a
            // 404. It carries the same text whether the mission was missing or not editable.
            return new OperationResultContract(false, "Mission not found!");
        }

        [Authorize]
        [HttpPut]
        [Route("change-processing-status")]
        [SwaggerResponse(StatusCodes.Status200OK)]
        [SwaggerResponse(StatusCodes.Status400BadRequest, type: typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(StatusCodes.Status401Unauthorized, Description = "Unauthorized")]
        [SwaggerResponse(StatusCodes.Status404NotFound, type: typeof(string))]
        [SwaggerResponse(StatusCodes.Status500InternalServerError, type: typeof(ServerErrorResult))]
        public async Task<ActionResult<OperationResultContract>> ChangeProcessingStatus(MessageStatusProcessingRestApiContract contract, Guid? missionId)
        {
            // Same id resolution and edit check as Update; the status contract goes to the service
            // together with the resolved mission id.
            missionId = GetMissionId(missionId);

            if (missionId is not null && await CanEditMission((Guid)missionId))
                return await service.ChangeProcessingStatus(contract, (Guid)missionId);

            return new OperationResultContract(false, "Mission not found!");
        }

        [Authorize]
        [HttpPut]
        [Route("{messageId}/viewed-by-receiver")]
        [SwaggerResponse(StatusCodes.Status200OK)]
        [SwaggerResponse(StatusCodes.Status400BadRequest, type: typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(StatusCodes.Status401Unauthorized, Description = "Unauthorized")]
        [SwaggerResponse(StatusCodes.Status404NotFound, type: typeof(string))]
        [SwaggerResponse(StatusCodes.Status500InternalServerError, type: typeof(ServerErrorResult))]
        public async Task<ActionResult<OperationResultContract>> SetViewedByReceiver(Guid messageId, Guid? missionId)
        {
            // messageId comes from the route segment; marking a message as viewed still requires
            // edit rights on the mission.
            missionId = GetMissionId(missionId);

            if (missionId is not null && await CanEditMission((Guid)missionId))
                return await service.SetViewedByReceiver(messageId, (Guid)missionId);

            return new OperationResultContract(false, "Mission not found!");
        }

        [Authorize]
        [HttpGet]
        [Route("{messageId}/forward-form/{roleId}")]
        [SwaggerResponse(StatusCodes.Status200OK)]
        [SwaggerResponse(StatusCodes.Status400BadRequest, type: typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(StatusCodes.Status401Unauthorized, Description = "Unauthorized")]
        [SwaggerResponse(StatusCodes.Status404NotFound, type: typeof(string))]
        [SwaggerResponse(StatusCodes.Status500InternalServerError, type: typeof(ServerErrorResult))]
        public async Task<ActionResult<GetForwardMessageFormContract>> GetForwardForm(Guid messageId, Guid roleId, Guid? missionId)
        {
            // roleId from the route picks the role the forward form is built for. The service
            // takes message, mission and role ids in that order, unlike the parameter order of
            // this action.
            missionId = GetMissionId(missionId);

            if (missionId is not null && await CanEditMission((Guid)missionId))
                return await service.ForwardMessageForm(messageId, (Guid)missionId, roleId);

            // On a missing id or refused edit this action returns null rather than a failed result
            // contract, so no form is returned.
            return null;
        }

        [Authorize]
        [HttpPost]
        [Route("{messageId}/forward")]
        [SwaggerResponse(StatusCodes.Status200OK)]
        [SwaggerResponse(StatusCodes.Status400BadRequest, type: typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(StatusCodes.Status401Unauthorized, Description = "Unauthorized")]
        [SwaggerResponse(StatusCodes.Status404NotFound, type: typeof(string))]
        [SwaggerResponse(StatusCodes.Status500InternalServerError, type: typeof(ServerErrorResult))]
        public async Task<ActionResult<OperationResultContract>> ForwardMessage(ForwardMessageContract contract, Guid? missionId)
        {
            // The messageId route segment is not bound to a parameter here. The service receives
            // only the contract, and the resolved mission id serves only for the edit check.
            missionId = GetMissionId(missionId);

            if (missionId is not null && await CanEditMission((Guid)missionId))
                return await service.ForwardMessage(contract);

            return new OperationResultContract(false, "Mission not found!");
        }

        /// <summary>
        /// Get receiver role list
        /// </summary>
        [HttpGet("role-receiver")]
        [SwaggerResponse(StatusCodes.Status200OK)]
        [SwaggerResponse(StatusCodes.Status400BadRequest, type: typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(StatusCodes.Status500InternalServerError, type: typeof(ServerErrorResult))]
        public async Task<ActionResult<List<RoleReceiverRestApiContract>>> GetRoleReceiver(Guid? missionId)
        {
            // Only a resolved mission id is needed here; no edit check is made before asking the
            // service for receiver roles.
            missionId = GetMissionId(missionId);

            if (missionId is not null)
            {
                var data = await service.GetRoleReceiver((Guid)missionId);
                
                return data;
            }

            // Returns null, not a failure contract, when no mission id results.
            return null;
        }
    }
}
