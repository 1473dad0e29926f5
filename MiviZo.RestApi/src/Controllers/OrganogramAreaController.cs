/*
 * Serves the REST endpoints for the organogram areas of one mission. Most actions first turn the
 * given mission id into a resolved one through the base controller's GetMissionId. The add, get
 * and lookup actions also require CanEditMission to pass, and only then hand the work to the
 * organogram area service. Exist skips that check, and Delete needs only a resolved mission. Merge
 * does not use the mission at all: it passes the two area ids and a role from the current user
 * session to the organogram standard service.
 */
using MiviZo.RestApi.Contracts.OrganogramArea;
using MiviZo.RestApi.Controllers.Base;
using MiviZo.RestApi.FilterModels;
using MiviZo.RestApi.Interfaces;
using Common.Exceptions;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Mission.Organogram;
using DomainServices.Interfaces.Mission.Organogram;
using DomainServices.Interfaces.Missions;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;

namespace MiviZo.RestApi.Controllers
{
    [Route("api/v{version:apiVersion}/rest-api/mission/{missionId}/organogramarea")]
    [ApiController]
    [ApiVersion("1.0")]
    public class OrganogramAreaController : BaseFilteredMissionController<IOrganogramAreaRestApiService, OrganogramAreaRestApiContract, OrganogramAreaFilterModel>
    {
        /// <summary>
        /// Performs merges; the other actions go through the inherited service.
        /// </summary>
        private readonly IOrganogramStandardService standardService;
        /// <summary>
        /// Supplies the current user session, from which Merge takes its role.
        /// </summary>
        private readonly IUserSessionManager userSessionManager;

        /// <summary>
        /// The mission and takeover history repositories and the mission service are passed only to
        /// the base controller, which uses them to resolve missions and decide edit rights.
        /// </summary>
        public OrganogramAreaController(IOrganogramAreaRestApiService service, IOrganogramStandardService standardService, IUserSessionManager userSessionManager,
                                        IRepository<Mission> missionRepository, IRepository<ElsMissionTakeOverHistory> elsMissionTakeOverHistoryRepository,
                                        IMissionService missionService)
            : base(service, missionRepository, elsMissionTakeOverHistoryRepository, missionService)
        {
            this.standardService = standardService;
            this.userSessionManager = userSessionManager;
        }

        /// <summary>
        /// Passes the mission id, optional area id and external id straight to the service, with no
        /// mission resolution or edit check in between.
        /// </summary>
        [HttpPost("exist")]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(401, Type = null, Description = "Unauthorized")]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        [SwaggerResponse(404, Type = typeof(string))]
        public async Task<bool> Exist(Guid missionId, Guid? id, string externalId)
        {
            return await service.Exist(missionId, id, externalId);
        }

        [Authorize]
        [HttpPost]
        [Route("add-update-organogramarea")]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(401, Type = null, Description = "Unauthorized")]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        [SwaggerResponse(404, Type = typeof(string))]
        public async Task<OperationResultContract> AddUpdateOrganogramArea(OrganogramAreaRestApiContract contract)
        {
            // The mission id comes from the request body, not from the route. If it cannot be
            // resolved, or the caller may not edit the mission, the action returns the same
            // "Mission does not exist" failure.
            Guid? missionId = GetMissionId(contract.MissionId);
            if (missionId.HasValue && await CanEditMission(missionId.Value))
            {
                return await service.AddUpdateOrganogramArea(missionId.Value, contract);
            }
            return new OperationResultContract(false, "Mission does not exist");
        }

        [Authorize]
        [HttpGet]
        [Route("getGuid")]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(401, Type = null, Description = "Unauthorized")]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        [SwaggerResponse(404, Type = typeof(string))]
        public async Task<Guid?> GetGuid(Guid? missionId, string ExternalId)
        {
            // Returns null, not an error, when the mission is not resolved or not editable. A
            // caller cannot tell that case apart from an external id that matches nothing.
            Guid? MissionId = GetMissionId(missionId);
            if (MissionId.HasValue && await CanEditMission(missionId!.Value))
            {
                return await service.GetGuidAsync(MissionId.Value, ExternalId);
            }
            return null;
        }

        [Authorize]
        [HttpGet]
        [Route("getSimple")]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(401, Type = null, Description = "Unauthorized")]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        [SwaggerResponse(404, Type = typeof(string))]
        public async Task<List<OrganogramAreaRestApiContract>?> GetSimple(Guid? missionId)
        {
            // Lists the areas of the resolved mission, or returns null when the mission is not
            // resolved or not editable.
            Guid? MissionId = GetMissionId(missionId);
            if (MissionId.HasValue && await CanEditMission(missionId!.Value))
            {
                return await service.GetSimple(MissionId.Value);
            }
            return null;
        }

        /// <summary>
        /// Overloads GetSimple under its own route and picks one area by internal id or external
        /// id. It follows the same null-on-denial rule as the list version.
        /// </summary>
        [Authorize]
        [HttpGet]
        [Route("getSimpleSingle")]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(401, Type = null, Description = "Unauthorized")]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        [SwaggerResponse(404, Type = typeof(string))]
        public async Task<OrganogramAreaRestApiContract?> GetSimple(Guid? missionId, Guid? organogramAreaID, string organogramAreaExternalId)
        {
            Guid? MissionId = GetMissionId(missionId);
            if (MissionId.HasValue && await CanEditMission(missionId!.Value))
            {
                return await service.GetSimple(MissionId.Value, organogramAreaID, organogramAreaExternalId);
            }
            return null;
        }

        [HttpDelete("{id:Guid}")]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(401, Type = null, Description = "Unauthorized")]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        [SwaggerResponse(404, Type = typeof(string))]
        public async Task<OperationResultContract> Delete(Guid? missionId, string? missionExternalId, Guid id)
        {
            // The external id is URL-decoded before lookup, so an encoded id taken from the query
            // still matches the stored value.
            missionExternalId = UrlParameterDecode(missionExternalId);
            // The mission can be resolved from either the id or the external id. Unlike the other
            // mutating actions, no CanEditMission check follows.
            missionId = GetMissionId(missionId, missionExternalId);

            if (missionId.HasValue)
            {
                return await service.Delete(missionId.Value, id);
            }

            // Returned when neither identifier resolves to a mission.
            return new OperationResultContract(false, "Mission not found!");
        }

        [HttpPost]
        [Route("merge")]
        [SwaggerResponse(200, Type = typeof(OperationResultContract))]
        [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(401, Type = null, Description = "Unauthorized")]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        [SwaggerResponse(404, Type = typeof(string))]
        public async Task<OperationResultContract> Merge(Guid? missionId, [FromBody] OrganogramAreaMergeContract contract)
        {
            MergeContract mergeContract = new MergeContract()
            {
                SourceId = contract.SourceId,
                DestinationId = contract.DestinationId
            };

            var currentUserSession = await userSessionManager.GetCurrentUserSession();
            // The role is the session's current role if set, otherwise the RoleId of the first
            // active role. If neither exists it throws, and because this runs before the try block
            // the exception leaves the action.
            mergeContract.RoleId = currentUserSession.CurrentRoleId ?? currentUserSession.ActiveRoles.FirstOrDefault()?.RoleId ?? throw new Exception("Role not found");

            // Any exception from the merge itself is caught and turned into an unsuccessful result
            // with no message.
            try
            {
                var result = await standardService.Merge(mergeContract);
                return new OperationResultContract(result.Success);
            }
            catch(Exception ex)
            {

            }
            return new OperationResultContract(false);
        }
    }
}
