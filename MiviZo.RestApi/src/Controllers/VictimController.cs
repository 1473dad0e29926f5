/*
 * Handles writes to victims within one mission: adding many at once, and deleting one by internal
 * Guid or by external id. Each action first decodes the optional mission external id. It then
 * resolves a mission Guid from the route id or that external id through the base controller and
 * checks CanEditMission before calling the victim service. Anything else is inherited from the
 * generic mission base controller, which also receives the mission repository, the
 * takeover-history repository and the mission service.
 */
using MiviZo.RestApi.Controllers.Base;
using MiviZo.RestApi.Contracts.Victim;
using MiviZo.RestApi.Interfaces;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Missions;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;

namespace MiviZo.RestApi.Controllers
{
    [Route("api/v{version:apiVersion}/rest-api/mission/{missionId}/victim")]
    [ApiController]
    [ApiVersion("1.0")]
    public class VictimController : BaseMissionController<IVictimRestApiService, VictimRestApiContract>
    {
        public VictimController(IVictimRestApiService service, IRepository<Mission> missionRepository, IRepository<ElsMissionTakeOverHistory> elsMissionTakeOverHistoryRepository, IMissionService missionService) : base(service, missionRepository, elsMissionTakeOverHistoryRepository, missionService)
        {
        }

        /// <summary>
        /// Add multiple new victims to CX5.
        /// </summary>
        /// <param name="model">Model that contains basic information about new Victims.</param>
        /// <returns>
        /// A task representing the asynchronous operation. The task result contains an <see cref="OperationResult"/>,
        /// which includes the success status and a message providing additional information.
        /// </returns>
        [Authorize]
        [HttpPost]
        [Route("add-multiple")]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, type: typeof(Common.Exceptions.CX5BadRequestObjectResult))]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(500, type: typeof(Common.Exceptions.ServerErrorResult))]
        [SwaggerResponse(404, type: typeof(string))]
        public async Task<ActionResult<OperationResultContract>> AddMultiple(AddMultipleVictimsRestApiContract model, Guid? missionId, string? missionExternalId)
        {
            // Decoding runs before GetMissionId so the lookup gets the plain external id rather
            // than its URL-encoded form.
            missionExternalId = UrlParameterDecode(missionExternalId);

            missionId = GetMissionId(missionId, missionExternalId);

            // A mission that cannot be resolved and one that cannot be edited get the same failure
            // result, with success false and the same message, so the caller cannot tell them
            // apart. The service is not called in either case.
            if (missionId == null || !await CanEditMission(missionId.Value))
            {
                return new OperationResultContract(false, "Mission not found!");
            }

            // This is reached only with a resolved mission that passed CanEditMission, and the
            // service's result is returned unchanged.
            var ret = await this.service.AddMultiple(model, missionId.Value);

            return ret;
        }

        /// <summary>
        ///     Delete object
        /// </summary>
        /// <param name="id">Victim Id</param>
        [HttpDelete("{id:Guid}")]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, type: typeof(Common.Exceptions.CX5BadRequestObjectResult))]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(500, type: typeof(Common.Exceptions.ServerErrorResult))]
        [SwaggerResponse(404, type: typeof(string))]
        public async Task<OperationResultContract> Delete(Guid id, Guid? missionId, string? missionExternalId)
        {
            missionExternalId = UrlParameterDecode(missionExternalId);

            missionId = GetMissionId(missionId, missionExternalId);

            // This is the same guard as in AddMultiple: a missing or non-editable mission is
            // reported as a result with success false, not as an exception.
            if (missionId == null || !await CanEditMission(missionId.Value))
            {
                return new OperationResultContract(false, "Mission not found!");
            }

            return await this.service.DeleteById(missionId.Value, id);
        }

        /// <summary>
        ///     Delete object
        /// </summary>
        /// <param name="externalId">Victim externalId</param>
        [HttpDelete("externalId/{externalId}")]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, type: typeof(Common.Exceptions.CX5BadRequestObjectResult))]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(500, type: typeof(Common.Exceptions.ServerErrorResult))]
        [SwaggerResponse(404, type: typeof(string))]
        public async Task<OperationResultContract> Delete(string externalId, Guid? missionId, string? missionExternalId)
        {
            // Unlike the Guid overload, this one throws ObjectNotFoundException for Mission when
            // the mission is missing or not editable, instead of returning a failure result. The
            // response then depends on how that exception is handled further up the pipeline.
            missionExternalId = UrlParameterDecode(missionExternalId);

            missionId = GetMissionId(missionId, missionExternalId);

            if (missionId == null)
                throw new Framework.Exceptions.ObjectNotFoundException(typeof(Mission));

            // The victim external id is decoded only after the mission id is resolved. It is used
            // only in the service call below.
            externalId = UrlParameterDecode(externalId);

            if (!await CanEditMission(missionId.Value))
                throw new Framework.Exceptions.ObjectNotFoundException(typeof(Mission));

            return await this.service.DeleteByExternalId(missionId.Value, externalId);
        }
    }
}
