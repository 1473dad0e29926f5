/*
 * Serves HTTP endpoints to open a mission session, close it, list the caller's roles in a mission
 * and reselect roles in an open mission. Open and reselect requests first check that every role id
 * they name exists, through the role repository. Only then is the request copied into a domain
 * contract and passed to the mission service. Close and role listing go straight to their
 * services. Every service result is returned in a 200 OK response.
 */
using MiviZo.Infrastructure.UserSession.Contracts;
using MiviZo.RestApi.Contracts.Mission;
using MiviZo.RestApi.Controllers.Base;
using DomainModel.Entitites;
using DomainServices.Contracts.Missions;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Security;

using Framework.DataAccess.DataContext.Repositories;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;

namespace MiviZo.RestApi.Controllers
{
    [Route("api/v{version:apiVersion}/rest-api/session")]
    [ApiController]
    [ApiVersion("1.0")]
    public class SessionController : BaseRestApiController
    {
        /// <summary>
        /// Handles the open, exit and reselect calls; the controller adds no session state of its
        /// own.
        /// </summary>
        private readonly IMissionService missionService;

        private readonly IRoleService rolesService;

        /// <summary>
        /// Used only by ValidateRoles, to check that role ids exist.
        /// </summary>
        protected readonly IRepository<Role> roleRepository;

        public SessionController(
            IMissionService missionService,
            IRoleService rolesService,
            IRepository<Role> roleRepository
            )
        {
            this.missionService = missionService;
            this.rolesService = rolesService;
            this.roleRepository = roleRepository;
        }

        /// <summary>
        /// Opens a mission session with the specified roles and optional role takeovers.
        /// </summary>
        /// <param name="contract">The mission opening information.</param>
        /// <returns>
        /// A task representing the asynchronous operation. The task result contains an <see cref="OperationResult"/>.
        /// </returns>
        [HttpPost("open-mission")]
        [SwaggerResponse(200, type: typeof(OpenMissionRestApiContract))]
        [SwaggerResponse(400, type: typeof(Common.Exceptions.CX5BadRequestObjectResult))]
        [SwaggerResponse(500, type: typeof(Common.Exceptions.ServerErrorResult))]
        public async Task<IActionResult> OpenMission(OpenMissionRestApiContract contract)
        {
            // Validation must come first: an unknown role id throws InvalidOperationException
            // before the contract is built, so the mission service is never called.
            await ValidateOpenMissionContract(contract);

            // The fields are copied as received, so a null RolesIdsToTakeover passes validation
            // and reaches the service as null.
            var openMissionContract = new OpenMissionContract()
            {
                MissionId = contract.MissionId,
                RolesIds = contract.RolesIds,
                RolesIdsToTakeover = contract.RolesIdsToTakeover
            };

            var operationResult = await this.missionService.Open(openMissionContract);

            return Ok(operationResult);
        }

        /// <summary>
        /// Closes and removes a mission session for the authenticated user.
        /// </summary>
        /// <param name="missionId">The mission unique identifier.</param>
        /// <returns>
        /// A task representing the asynchronous operation. The task result contains an <see cref="OperationResult"/>.
        /// </returns>
        [HttpPost("close-mission/{missionId:Guid}")]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, type: typeof(Common.Exceptions.CX5BadRequestObjectResult))]
        [SwaggerResponse(500, type: typeof(Common.Exceptions.ServerErrorResult))]
        public async Task<IActionResult> CloseMission(Guid missionId)
        {
            // No role or mission check is made here; the route constraint only ensures that
            // missionId parses as a Guid.
            var operationResult = await this.missionService.Exit(missionId);

            return Ok(operationResult);
        }

        [HttpGet("roles-in-mission/{missionId:Guid}")]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, type: typeof(Common.Exceptions.CX5BadRequestObjectResult))]
        [SwaggerResponse(500, type: typeof(Common.Exceptions.ServerErrorResult))]
        public async Task<IActionResult> GetRolesInMission(Guid missionId)
        {
            // The roles are returned exactly as the role service yields them; an unknown mission
            // id is not turned into 404 here.
            var roles = await rolesService.GetUserRolesInMission(missionId);

            return Ok(roles);
        }

        /// <summary>
        /// Reselect mission session with the specified roles and optional role takeovers.
        /// </summary>
        /// <param name="contract">The changed mission roles information.</param>
        /// <returns>
        /// A task representing the asynchronous operation. The task result contains an <see cref="OperationResult"/>.
        /// </returns>
        [HttpPost("select-roles-in-mission")]
        [SwaggerResponse(200, type: typeof(OpenMissionRestApiContract))]
        [SwaggerResponse(400, type: typeof(Common.Exceptions.CX5BadRequestObjectResult))]
        [SwaggerResponse(500, type: typeof(Common.Exceptions.ServerErrorResult))]
        public async Task<IActionResult> ReselectRolesInMission(ReselectRolesRestApiContract contract)
        {
            // Reselect uses the same validator as OpenMission, so both requests obey the same
            // role-existence rule.
            await ValidateOpenMissionContract(contract);

            var reselectMissionContract = new ReselectRolesContract
            {
                MissionId = contract.MissionId,
                RolesIds = contract.RolesIds,
                RolesIdsToTakeover = contract.RolesIdsToTakeover
            };

            var operationResult = await this.missionService.ReselectRoles(reselectMissionContract);

            return Ok(operationResult);
        }

        /// <summary>
        /// RolesIds is checked before RolesIdsToTakeover, so a bad id in the first list is reported
        /// even if the second list also has one.
        /// </summary>
        private async Task ValidateOpenMissionContract(OpenMissionRestApiContract contract)
        {
            await ValidateRoles(contract.RolesIds);
            await ValidateRoles(contract.RolesIdsToTakeover);
        }

        /// <summary>
        /// A null list is treated as nothing to check, and an empty list passes as well. Each id
        /// costs one AnyAsync query, and a repeated id is queried again. For example, ids [A, B, C]
        /// where B is missing give two queries and then an exception, so C is never checked.
        /// </summary>
        private async Task ValidateRoles(List<Guid> rolesIds)
        {
            if (rolesIds == null)
            {
                return;
            }

            foreach (var roleId in rolesIds)
            {
                if (!await roleRepository.AnyAsync(o => o.Id == roleId))
                {
                    throw new InvalidOperationException($"Role with Id: ${roleId} does not exists in system");
                }
            }
        }
    }
}
