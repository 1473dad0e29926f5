/*
 * Serves reading and updating the visibility of objects on one map within a mission over HTTP,
 * handing both operations to the injected map service. Both actions require authorization and take
 * the map and mission identifiers from the route. The update forwards the request contract
 * unchanged. The read first resolves a mission identifier through helpers on the base map
 * controller, possibly from an external mission id.
 */
using MiviZo.RestApi.Controllers.Base;
using MiviZo.RestApi.Interfaces;
using Microsoft.AspNetCore.Mvc;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Swashbuckle.AspNetCore.Annotations;
using System.Diagnostics.CodeAnalysis;
using System;
using Framework.DataAccess.DataContext.Repositories;
using DomainModel.Entitites;
using DomainServices.Interfaces.Missions;
using Common.Exceptions;
using Microsoft.AspNetCore.Http;

namespace MiviZo.RestApi.Controllers
{
    [ApiController]
    [ApiVersion("1.0")]
    [Route("api/v{version:apiVersion}/rest-api/mission/{missionId}/map/{mapId}/objects-visibility")]
    public class MapObjectsVisibilityController : BaseMapController
    {
        protected readonly IMapRestApiService service;

        /// <summary>
        /// The repositories and mission service go only to the base controller, whose helpers the
        /// read action uses to resolve missions.
        /// </summary>
        public MapObjectsVisibilityController(IMapRestApiService service,
            IRepository<Mission> missionRepository,
            IRepository<ElsMissionTakeOverHistory> elsMissionTakeOverHistoryRepository,
            IMissionService missionService)
            : base(missionRepository, elsMissionTakeOverHistoryRepository, missionService)
        {
            this.service = service;
        }

        [Authorize]
        [HttpPut]
        [SwaggerResponse(StatusCodes.Status200OK)]
        [SwaggerResponse(StatusCodes.Status400BadRequest, type: typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(StatusCodes.Status401Unauthorized, Description = "Unauthorized")]
        [SwaggerResponse(StatusCodes.Status404NotFound, type: typeof(string))]
        [SwaggerResponse(StatusCodes.Status500InternalServerError, type: typeof(ServerErrorResult))]
        public async Task<DomainServices.Contracts.Common.OperationResultContract> Update(DomainServices.Contracts.Maps.Events.MapObjectItemsContract contract, Guid mapId, Guid missionId)
        {
            // Under [ApiController], the complex contract parameter binds from the request body,
            // while mapId and missionId bind from the route.
            return await service.UpdateObjectsVisibility(contract, mapId, missionId);
        }

        [Authorize]
        [HttpGet]
        [SwaggerResponse(StatusCodes.Status200OK)]
        [SwaggerResponse(StatusCodes.Status401Unauthorized, Description = "Unauthorized")]
        [SwaggerResponse(StatusCodes.Status404NotFound, type: typeof(string))]
        [SwaggerResponse(StatusCodes.Status500InternalServerError, type: typeof(ServerErrorResult))]
        public async Task<DomainServices.Contracts.Maps.Events.MapObjectItemsContract> Get(Guid mapId, Guid? missionId, string missionExternalId)
        {
            missionExternalId = UrlParameterDecode(missionExternalId);
            // Decoding runs first, so the base helper receives the external id in decoded form.
            missionId = GetMissionId(missionId, missionExternalId);

            // The null check must precede the cast, because casting a null Guid? throws; when no
            // mission id is resolved, the action returns null.
            return missionId is not null ?
                await service.GetObjectsVisibility(mapId, (Guid)missionId) : null;
        }
    }
}
