/*
 * Exposes version 1.0 REST endpoints for a mission's maps: adding and renaming maps, listing them,
 * fetching one for editing or for watching, switching into and leaving edit mode, deleting, and
 * the request, respond and cancel steps of map streaming and map takeover. Every action takes the
 * same path. It runs the external mission id through UrlParameterDecode, hands both mission
 * identifiers to the base class's GetMissionId, and forwards the call to IMapRestApiService only
 * when that yields an id. The repositories and the mission service go to the base class, and this
 * class itself calls only the map service.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Common.Exceptions;
using MiviZo.RestApi.Controllers.Base;
using MiviZo.RestApi.Contracts.Maps;
using MiviZo.RestApi.Interfaces;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Maps;
using DomainServices.Interfaces.Missions;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;

namespace MiviZo.RestApi.Controllers
{
    /// <summary>
    /// Every action inherits this route prefix, so a request looks like
    /// api/v1.0/rest-api/mission/{missionId}/map followed by the action's own template. The version
    /// segment has to satisfy the apiVersion constraint for 1.0.
    /// </summary>
    [ApiController]
    [Route("api/v{version:apiVersion}/rest-api/mission/{missionId}/map")]
    [ApiVersion("1.0")]
    public class MapController(
        IMapRestApiService service,
        IRepository<Mission> missionRepository,
        IRepository<ElsMissionTakeOverHistory> elsMissionTakeOverHistoryRepository,
        IMissionService missionService)
        : BaseMapController(missionRepository, elsMissionTakeOverHistoryRepository, missionService)
    {

        /// <summary>
        /// This field is assigned from the primary constructor parameter of the same name, and
        /// every action reads it through this field. Being protected, it is also reachable from
        /// derived controllers.
        /// </summary>
        protected readonly IMapRestApiService service = service;



        [HttpPost]
        [Authorize]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(404, Type = typeof(string))]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        public async Task<OperationResultContract> Add(
                                                      MapRestApiContract contract,
                                                      [FromQuery] Guid? missionId,
                                                      [FromQuery] string missionExternalId)
        {
            // The external id is decoded before lookup, so the value GetMissionId receives is the
            // decoded form and not the raw query string. The same two-step prelude of decode and
            // then resolve opens every action below.
            missionExternalId = UrlParameterDecode(missionExternalId);
            // GetMissionId receives both the optional Guid and the external id. Its result
            // replaces the query value, so the id that reaches the service is whatever the base
            // class resolves, which may differ from what the client sent.
            missionId = GetMissionId(missionId, missionExternalId);
            // A null id is the only condition that short-circuits. The map service is never called
            // without a resolved mission.
            if (missionId != null)
            {
                // Add is the one service call that takes no mapId, since the body contract
                // describes the map being created under the resolved mission.
                return
                    await service.Add(
                                   contract,
                                   missionId.Value);
            }
            else
                return new OperationResultContract(false, "Mission not found!");
        }

        /// <summary>
        /// This is the only action typed as ActionResult. The OperationResultContract values
        /// returned below convert implicitly, so the response body has the same shape as the other
        /// actions.
        /// </summary>
        [Authorize]
        [HttpPut("{mapId:Guid}")]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        [SwaggerResponse(404, Type = typeof(string))]
        public async Task<ActionResult<OperationResultContract>> UpdateMapNames(
                                                                                MapNameRestApiContract model,
                                                                                Guid mapId,
                                                                                [FromQuery] Guid? missionId,
                                                                                [FromQuery] string missionExternalId)
        {
            missionExternalId = UrlParameterDecode(missionExternalId);
            missionId = GetMissionId(missionId, missionExternalId);
            if (missionId != null)
            {
                // The argument order here is model, mapId, missionId, while most other calls pass
                // missionId first. Both ids are Guids, so swapping them would still compile and
                // would silently target the wrong map or mission.
                var result =
                            await service.UpdateMapNames(
                                                        model,
                                                        mapId,
                                                        missionId.Value);
                // The service result is passed through unchanged, whether it reports success or
                // failure.
                return result;
            }

            return new OperationResultContract(false, "Mission not found!");
        }

        /// <summary>
        /// This action opens the streaming exchange for one map. The respond action below is its
        /// counterpart, and both address the map by the route's mapId.
        /// </summary>
        [Authorize]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(404, Type = typeof(string))]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        [HttpPost("{mapId:Guid}/stream/request")]
        public async Task<OperationResultContract> AskForStreaming(
                                                       [FromQuery] Guid? missionId,
                                                       [FromQuery] string missionExternalId,
                                                       Guid mapId)
        {
            // The mapId comes from the route, where the Guid constraint means a segment that is
            // not a Guid never matches this action.
            missionExternalId = UrlParameterDecode(missionExternalId);
            missionId = GetMissionId(missionId, missionExternalId);
            if (missionId != null)
            {
                // The call passes only the two ids, so the request carries no body and is
                // identified solely by mission and map.
                return
                    await service.AskForStreaming(
                                                  missionId.Value,
                                                  mapId);
            }
            return new OperationResultContract(false, "Mission not found!");
        }


        /// <summary>
        /// This action answers a streaming request raised through the request action, using the
        /// RespondMapRequestContract from the body.
        /// </summary>
        [Authorize]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(404, Type = typeof(string))]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        [HttpPost("{mapId:Guid}/stream/respond")]
        public async Task<OperationResultContract> RespondMapStreamingRequest(
                                                       RespondMapRequestContract contract,
                                                       [FromQuery] Guid? missionId,
                                                       [FromQuery] string missionExternalId,
                                                       Guid mapId)
        {
            missionExternalId = UrlParameterDecode(missionExternalId);
            missionId = GetMissionId(missionId, missionExternalId);
            if (missionId != null)
            {
                // The body contract goes first, then missionId, then mapId. This is the same order
                // the takeover response below uses with the same contract type.
                return
                    await service.RespondMapStreamingRequest(
                                                             contract,
                                                             missionId.Value,
                                                             mapId);
            }
            return new OperationResultContract(false, "Mission not found!");
        }


        /// <summary>
        /// Answers a takeover request. It takes the same contract type as the streaming response
        /// and is passed to the takeover service method.
        /// </summary>
        [Authorize]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(404, Type = typeof(string))]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        [HttpPost("{mapId:Guid}/overtaking-response")]
        public async Task<OperationResultContract> RespondMapOvertakingRequest(
                                                       RespondMapRequestContract contract,
                                                       [FromQuery] Guid? missionId,
                                                       [FromQuery] string missionExternalId,
                                                       Guid mapId)
        {
            // The takeover response shares the decode-and-resolve prelude and its failure message
            // with the other actions, so a missing mission is reported identically.
            missionExternalId = UrlParameterDecode(missionExternalId);
            missionId = GetMissionId(missionId, missionExternalId);
            if (missionId != null)
            {
                return
                    await service.RespondMapOvertakingRequest(
                                                             contract,
                                                             missionId.Value,
                                                             mapId);
            }
            return new OperationResultContract(false, "Mission not found!");
        }


        /// <summary>
        /// This action cancels a takeover for the map. Like the streaming request, it takes no
        /// body.
        /// </summary>
        [Authorize]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(404, Type = typeof(string))]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        [HttpPost("{mapId:Guid}/overtaking-cancel")]
        public async Task<OperationResultContract> CancelTakeover(
                                                       [FromQuery] Guid? missionId,
                                                       [FromQuery] string missionExternalId,
                                                       Guid mapId)
        {
            missionExternalId = UrlParameterDecode(missionExternalId);
            missionId = GetMissionId(missionId, missionExternalId);
            if (missionId != null)
            {
                // Whatever the service decides about the takeover state is returned as is. This
                // controller does not inspect the result.
                return
                    await service.CancelTakeover(
                                                   missionId.Value,
                                                   mapId);
            }
            return new OperationResultContract(false, "Mission not found!");
        }


        /// <summary>
        /// This Get has no mapId in its template, which is how routing tells it apart from the
        /// overload below. It returns every map status entry the service yields for the mission.
        /// </summary>
        [HttpGet]
        [Authorize]
        [SwaggerResponse(200)]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(404, Type = typeof(string))]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        public async Task<List<MapStatusResultRestApiContract>> Get([FromQuery] Guid? missionId,
                                                                    [FromQuery] string missionExternalId)
        {
            missionExternalId = UrlParameterDecode(missionExternalId);
            missionId = GetMissionId(missionId, missionExternalId);
            if (missionId != null)
            {
                return
                    await service.Get(
                                     missionId.Value);
            }

            // With no resolved mission this returns null rather than a failure contract, because
            // the list type has no place for a message. Callers have to treat a null or empty body
            // as "mission not found".
            return null;
        }


        /// <summary>
        /// This overload is selected by the {mapId:Guid} segment and returns a single map shaped
        /// for editing.
        /// </summary>
        [HttpGet("{mapId:Guid}")]
        [Authorize]
        [SwaggerResponse(200)]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(404, Type = typeof(string))]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        public async Task<MapForEditingRestApiContract> Get(
                                      [FromQuery] Guid? missionId,
                                      [FromQuery] string missionExternalId,
                                      Guid mapId)
        {
            missionExternalId = UrlParameterDecode(missionExternalId);
            missionId = GetMissionId(missionId, missionExternalId);

            if (missionId != null)
            {
                return
                    await service.Get(
                                      missionId.Value,
                                      mapId);
            }

            // Like the list overload, a missing mission yields null rather than an error body.
            return null;
        }


        /// <summary>
        /// A read-only check exposed as GET. The service's answer about whether a takeover is
        /// possible comes back in the contract's success flag and message.
        /// </summary>
        [HttpGet("{mapId:Guid}/can-take-over-map")]
        [Authorize]
        [SwaggerResponse(200)]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(404, Type = typeof(string))]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        public async Task<OperationResultContract> CanTakeOverMap(
                                      [FromQuery] Guid? missionId,
                                      [FromQuery] string missionExternalId,
                                      Guid mapId)
        {
            missionExternalId = UrlParameterDecode(missionExternalId);
            missionId = GetMissionId(missionId, missionExternalId);

            // When the mission cannot be resolved, the check reports false with the same message
            // as the write actions. A caller cannot distinguish that from a refusal except by
            // reading the message text.
            if (missionId != null)
            {
                return
                    await service.CanTakeOverMap(
                                      missionId.Value,
                                      mapId);
            }

            return new OperationResultContract(false, "Mission not found!");
        }

        /// <summary>
        /// The stream route returns the map in its watching shape, as opposed to the editing shape
        /// returned by the other single-map Get.
        /// </summary>
        [HttpGet("{mapId:Guid}/stream")]
        [Authorize]
        [SwaggerResponse(200)]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(404, Type = typeof(string))]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        public async Task<MapForWatchingRestApiContract> GetForWatching(
                                      [FromQuery] Guid? missionId,
                                      [FromQuery] string missionExternalId,
                                      Guid mapId)
        {
            missionExternalId = UrlParameterDecode(missionExternalId);
            missionId = GetMissionId(missionId, missionExternalId);

            if (missionId != null)
            {
                return
                    await service.GetForWatching(
                                      missionId.Value,
                                      mapId);
            }

            // A null result means the mission was not resolved. Any other outcome comes from the
            // service.
            return null;
        }


        /// <summary>
        /// Although this is a GET, the switch goes through the map service and returns the map in
        /// its editing shape. As everywhere else, a missing mission returns null.
        /// </summary>
        [HttpGet("{mapId:Guid}/switch")]
        [Authorize]
        [SwaggerResponse(200)]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(404, Type = typeof(string))]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        public async Task<MapForEditingRestApiContract> Switch(
                              [FromQuery] Guid? missionId,
                              [FromQuery] string missionExternalId,
                              Guid mapId)
        {
            missionExternalId = UrlParameterDecode(missionExternalId);
            missionId = GetMissionId(missionId, missionExternalId);

            if (missionId != null)
            {
                return
                    await service.Switch(
                                         missionId.Value,
                                         mapId);
            }

            return null;
        }


        /// <summary>
        /// The route segment is written as Exit. Matching of literal route segments in ASP.NET Core
        /// ignores case by default, so exit also reaches this action.
        /// </summary>
        [HttpPost("{mapId:Guid}/Exit")]
        [Authorize]
        [SwaggerResponse(200)]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(404, Type = typeof(string))]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        public async Task<OperationResultContract> ExitEditing(
                              [FromQuery] Guid? missionId,
                              [FromQuery] string missionExternalId,
                              Guid mapId)
        {
            missionExternalId = UrlParameterDecode(missionExternalId);
            missionId = GetMissionId(missionId, missionExternalId);

            if (missionId != null)
            {
                // Leaving edit mode is entirely up to the service, and this action only relays its
                // result.
                return
                    await service.ExitEditing(
                                              missionId.Value,
                                              mapId);
            }

            return new OperationResultContract(false, "Mission not found!");
        }


        /// <summary>
        /// Delete addresses the map by route id under the mission's route prefix. The mission id is
        /// still resolved first, so a map cannot be deleted without a resolvable mission.
        /// </summary>
        [HttpDelete("{mapId:Guid}")]
        [Authorize]
        [SwaggerResponse(200)]
        [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(401, "Unauthorized")]
        [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
        [SwaggerResponse(404, Type = typeof(string))]
        public async Task<OperationResultContract> DeleteMap(
                                                     [FromQuery] Guid? missionId,
                                                     [FromQuery] string missionExternalId,
                                                     Guid mapId)
        {
            missionExternalId = UrlParameterDecode(missionExternalId);
            missionId = GetMissionId(missionId, missionExternalId);
            if (missionId != null)
            {
                // The mission id is passed before the map id. This matches the order used by the
                // other two-argument service calls in this controller.
                return
                    await service.DeleteMap(
                                             missionId.Value,
                                             mapId);
            }
            return new OperationResultContract(false, "Mission not found!");
        }
    }

}
