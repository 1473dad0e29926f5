/*
 * Reads history entries for removed victims in one mission, looked up by victim Guid or by victim
 * external id. Both actions decode the optional mission external id, resolve the mission Guid
 * through the base controller, and pass it with the victim key to the history service. No
 * CanEditMission check is made before reading, unlike the victim write actions.
 */
using MiviZo.RestApi.Controllers.Base;
using MiviZo.RestApi.Contracts.Victim;
using MiviZo.RestApi.Interfaces;
using DomainModel.Entitites;
using DomainServices.Interfaces.Missions;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;

namespace MiviZo.RestApi.Controllers
{
    [Route("api/v{version:apiVersion}/rest-api/mission/{missionId}/victim-history")]
    [ApiController]
    [ApiVersion("1.0")]
    public class VictimHistoryController : BaseGetMissionIdController
    {
        /// <summary>
        /// The service is held here because this base class is not given a service. Only the two
        /// Get actions use it.
        /// </summary>
        protected readonly IVictimHistoryRestApiService service;

        public VictimHistoryController(IVictimHistoryRestApiService service, IRepository<Mission> missionRepository, IRepository<ElsMissionTakeOverHistory> elsMissionTakeOverHistoryRepository, IMissionService missionService) : base(missionRepository, elsMissionTakeOverHistoryRepository, missionService)
        {
            this.service = service;
        }

        /// <summary>
        /// Returns removed Victim information (IGNORES MISSION TAKEOVER).
        /// </summary>
        [Authorize]
        [HttpGet("{id:Guid}")]
        [SwaggerResponse(200)]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(404, type: typeof(string))]
        [SwaggerResponse(500, type: typeof(Common.Exceptions.ServerErrorResult))]
        public async Task<ActionResult<List<VictimHistoryRestApiContract>>> Get(Guid id, Guid? missionId, string? missionExternalId)
        {
            missionExternalId = UrlParameterDecode(missionExternalId);

            missionId = GetMissionId(missionId, missionExternalId);

            if (missionId != null)
            {
                var ret = await service.Get(missionId.Value, id);

                return ret;
            }

            // When no mission id resolves, null is returned as the action value rather than a
            // NotFound result.
            return null;
        }

        /// <summary>
        /// Returns removed Victim information (IGNORES MISSION TAKEOVER).
        /// </summary>
        [Authorize]
        [HttpGet("externalId/{externalId}")]
        [SwaggerResponse(200)]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(404, type: typeof(string))]
        [SwaggerResponse(500, type: typeof(Common.Exceptions.ServerErrorResult))]
        public async Task<ActionResult<List<VictimHistoryRestApiContract>>> Get(string externalId, Guid? missionId, string? missionExternalId)
        {
            missionExternalId = UrlParameterDecode(missionExternalId);
            // Both ids are decoded before use: the mission external id feeds GetMissionId, and the
            // victim external id goes to the history service.
            externalId = UrlParameterDecode(externalId);

            missionId = GetMissionId(missionId, missionExternalId);

            if (missionId != null)
            {
                var ret = await service.GetByExternalId(missionId.Value, externalId);

                return ret;
            }

            return null;
        }
    }
}
