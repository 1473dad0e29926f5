/*
 * Serves a mission's checklists over HTTP under a route keyed by mission ID, handing each request
 * to the checklist REST API service. Most actions first pass the route's mission ID through the
 * base class's GetMissionId. Write actions also await CanEditMission before delegating. When no ID
 * resolves, or editing is refused, a write returns a failed OperationResultContract in an OK
 * response rather than an HTTP error status. The mission repository, take-over history repository
 * and mission service injected here go only to the base controller, which provides those two
 * helpers.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.CheckLists;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Mission;
using DomainServices.Interfaces.Missions;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;
using Common.Exceptions;
using MiviZo.RestApi.Controllers.Base;
using MiviZo.RestApi.Contracts.MissionCheckList;
using MiviZo.RestApi.Interfaces;

namespace MiviZo.Controllers.Checklist
{
    /// <summary>
    /// The {missionId} segment binds to the missionId parameter of each action.
    /// DeleteMissionChecklist's template starts with "/", so it replaces this prefix instead of
    /// extending it.
    /// </summary>
    [Route("api/mission/{missionId}/checklist")]
    [ApiController]
    public class MissionCheckListController : BaseGetMissionIdController
    {
        /// <summary>
        /// The service that every action's result comes from.
        /// </summary>
        private readonly IMissionCheckListRestApiService missionCheckListRestApiService;

        private readonly IMissionCheckListService missionCheckListService;

        /// <summary>
        /// Three of the five dependencies are passed straight to the base constructor; this class
        /// keeps only the two checklist services.
        /// </summary>
        public MissionCheckListController(IMissionCheckListRestApiService missionCheckListRestApiService,
            IRepository<DomainModel.Entitites.Mission> missionRepository, IRepository<ElsMissionTakeOverHistory> elsMissionTakeOverHistoryRepository,
            IMissionService missionService,
            IMissionCheckListService missionCheckListService) : base(missionRepository, elsMissionTakeOverHistoryRepository, missionService)
        {
            this.missionCheckListRestApiService = missionCheckListRestApiService;
            this.missionCheckListService = missionCheckListService;
        }

        /// <summary>
        /// Gets all mission chek list given mission ID.
        /// </summary>
	[Authorize]
        [HttpGet]
        [SwaggerResponse(200)]
        [SwaggerResponse(401, Description = "Unauthorized")]
        [SwaggerResponse(404, Type = typeof(string))]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        public async Task<ActionResult<List<MissionCheckListRestApiContract>>> Get(Guid? missionId)
        {
            // The parameter is overwritten with GetMissionId's result, so everything below works
            // on the resolved value, which may be null.
            missionId = GetMissionId(missionId);
            // A null resolved ID means there is no mission to read from.
            if(missionId != null)
            {
                return await missionCheckListRestApiService.Get(missionId.Value);
            }
            else
            {
                // No error status is set here, so the caller gets a null value in place of a list.
                return null;
            }
        }

        /// <summary>
        /// Gets check list templates, given they are enabled, for a given mission
        /// </summary>
	[Authorize]
        [HttpGet("templates")]
        [SwaggerResponse(200)]
        [SwaggerResponse(401, Description = "Unauthorized")]
        [SwaggerResponse(404, Type = typeof(string))]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        public async Task<ActionResult<List<CheckListContract>>> GetAvailableTemplates(Guid? missionId)
        {
            // Same resolution and null handling as Get, applied to the template lookup.
            missionId = GetMissionId(missionId);
            if (missionId != null)
            {
                return await missionCheckListRestApiService.GetAvailableTemplates(missionId.Value);
            }
            return null;
        }

        /// <summary>
        /// Gets the roles for the checklists.
        /// </summary>
	[Authorize]
        [HttpGet("roles")]
        [SwaggerResponse(200)]
        [SwaggerResponse(401, Description = "Unauthorized")]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        public async Task<ActionResult<List<CheckListRoleContract>>> GetRoles()
        {
            // Roles do not depend on the mission, so missionId is neither bound nor resolved, even
            // though it sits in the route.
            return await missionCheckListRestApiService.GetRoles();
        }



        /// <summary>
        /// Updates a mision check list.
        /// </summary>
	/// <param name="model">Model used to add checklist.</param>
	/// <param name="missionId">Target mission ID.</param>
	[Authorize]
        [HttpPut]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(401, Description = "Unauthorized")]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        [SwaggerResponse(404, Type = typeof(string))]
        public async Task<ActionResult<OperationResultContract>> Update(List<MissionCheckListRestApiContract> model, Guid? missionId)
        {
            missionId = GetMissionId(missionId);
            // The && short-circuits, so CanEditMission is only awaited when an ID resolved. Both
            // an unresolved ID and a refused edit end in the same "Mission not found!" result.
            if (missionId.HasValue && await CanEditMission(missionId.Value))
            {
                // The whole list goes to the service in one call, together with the resolved
                // mission ID.
                return await missionCheckListRestApiService.AddOrUpdate(model, missionId.Value);
            }
            else
            {
                // Returning a contract value yields a 200 response whose success flag is false, so
                // callers must check the flag rather than the status code.
                return new OperationResultContract(false, "Mission not found!");
            }
        }

        /// <summary>
        /// Syncs a mission with a list of checklists, all not matching are deleted.
        /// </summary>
	/// <param name="model">Model used to add checklist.</param>
	/// <param name="missionId">Target mission ID.</param>
	[Authorize]
        [HttpPut("sync")]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(401, Description = "Unauthorized")]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        [SwaggerResponse(404, Type = typeof(string))]
        public async Task<ActionResult<OperationResultContract>> Sync(List<MissionCheckListRestApiContract> model, Guid? missionId)
        {
            // Same guard as Update; only the service call differs.
            missionId = GetMissionId(missionId);
            if (missionId.HasValue && await CanEditMission(missionId.Value))
            {
                return await missionCheckListRestApiService.SyncMissionChecklists(model, missionId.Value);
            }
            else
            {
                return new OperationResultContract(false, "Mission not found!");
            }
        }

        /// <summary>
        /// Deletes a mission checklist.
        /// </summary>
	/// <param name="id">Target checklist ID.</param>
	[Authorize]
        [HttpDelete("/api/mission/checklist/{id}")]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(401, Description = "Unauthorized")]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        [SwaggerResponse(404, Type = typeof(string))]
        public async Task<ActionResult<OperationResultContract>> DeleteMissionChecklist([FromRoute] Guid id)
        {
            // The checklist is found by its own id; the absolute route carries no mission ID, so
            // no mission lookup or edit check runs before delegating.
            return await missionCheckListRestApiService.Delete(id);
        }

        /// <summary>
        /// Adds a mision check list.
        /// </summary>
	/// <param name="model">Model.</param>
	/// <param name="missionId">Mission identifier.</param>
	[Authorize]
        [HttpPost]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(401, Description = "Unauthorized")]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        [SwaggerResponse(404, Type = typeof(string))]
        public async Task<ActionResult<OperationResultContract>> AddMissionChecklist([FromBody] MissionCheckListRestApiContract model, Guid? missionId)
        {
            // The single checklist comes from the body, while the mission ID comes from the route
            // and is resolved as in Update.
            missionId = GetMissionId(missionId);
            if (missionId.HasValue && await CanEditMission(missionId.Value))
            {
                return await missionCheckListRestApiService.AddMissionChecklist(model, missionId.Value);
            }
            else
            {
                return new OperationResultContract(false, "Mission not found!");
            }
        }

        /// <summary>
        /// Adds check lists given templates.
        /// </summary>
        /// <param name="ids">Check list IDs.</param>
        /// <param name="missionId">Mission identifier.</param>
        [Authorize]
        [HttpPost("add-from-template")]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(401, Description = "Unauthorized")]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        [SwaggerResponse(404, Type = typeof(string))]
        public async Task<ActionResult<OperationResultContract>> AddFromTemplate([FromBody] List<Guid> ids,
            [FromRoute] Guid missionId)
        {
            // Here missionId is a non-nullable route Guid and GetMissionId is not called, so the
            // raw route value goes straight to CanEditMission.
            if (await CanEditMission(missionId))
            {
                // The template IDs from the body are passed unchanged; an empty list still reaches
                // the service.
                return await missionCheckListRestApiService.AddFromTemplate(ids, missionId);
            }
            else
            {
                return new OperationResultContract(false, "Mission not found!");
            }
        }
    }
}
