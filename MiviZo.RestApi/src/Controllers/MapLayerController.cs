/*
 * Exposes add, update, delete and list operations for ArcGIS portal layers of one map inside one
 * mission. All four share the arcgis-portal-layer sub-route and are told apart only by HTTP verb.
 * Each action takes mapId and missionId from the route and passes them straight to the map
 * service, and the service's result becomes the response. The mission repositories and mission
 * service are taken only to hand to the base constructor.
 */
using MiviZo.RestApi.Controllers.Base;
using MiviZo.RestApi.Interfaces;
using DomainModel.Entitites;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;
using System.Threading.Tasks;
using System.Diagnostics.CodeAnalysis;
using Framework.DataAccess.DataContext.Repositories;
using MiviZo.RestApi.Contracts.Maps.Layer;
using DomainServices.Contracts.Common;
using Common.Exceptions;
using Microsoft.AspNetCore.Http;
using DomainServices.Interfaces.Missions;
using System;
using System.Collections.Generic;

namespace MiviZo.RestApi.Controllers
{
    /// <summary>
    /// The route template supplies both missionId and mapId, so every action here works on one map
    /// of one mission.
    /// </summary>
    [ApiController]
    [ApiVersion("1.0")]
    [Route("api/v{version:apiVersion}/rest-api/mission/{missionId}/map/{mapId}/layer")]
    public class MapLayerController : BaseMapController
    {
        /// <summary>
        /// The map service that does all the layer work; the actions only forward to it.
        /// </summary>
        protected readonly IMapRestApiService service;
        /// <summary>
        /// The mission repository, takeover history repository and mission service go unchanged to
        /// the base controller; only the map service is kept here.
        /// </summary>
        public MapLayerController(IMapRestApiService service,
            IRepository<Mission> missionRepository,
            IRepository<ElsMissionTakeOverHistory> elsMissionTakeOverHistoryRepository,
            IMissionService missionService) :base(missionRepository, elsMissionTakeOverHistoryRepository, missionService)
        {
            this.service = service;
        }

        /// <summary>
        /// The contract binds from the request body and the two ids from the route. The service
        /// takes them in a different order, ids first and contract last.
        /// </summary>
        [Authorize]
        [HttpPost("arcgis-portal-layer")]
        [SwaggerResponse(StatusCodes.Status200OK)]
        [SwaggerResponse(StatusCodes.Status400BadRequest, type: typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(StatusCodes.Status401Unauthorized, Description = "Unauthorized")]
        [SwaggerResponse(StatusCodes.Status404NotFound, type: typeof(string))]
        [SwaggerResponse(StatusCodes.Status500InternalServerError, type: typeof(ServerErrorResult))]
        public async Task<OperationResultContract> AddArcGisPortalLayer(MapArcgisPortalLayerRestApiContract contract, Guid mapId, Guid missionId)
        {
            return await service.AddArcGisPortalLayer(mapId, missionId, contract);
        }

        /// <summary>
        /// Same binding as the add action but on PUT; the contract is passed to the service with
        /// the same two route ids.
        /// </summary>
        [Authorize]
        [HttpPut("arcgis-portal-layer")]
        [SwaggerResponse(StatusCodes.Status200OK)]
        [SwaggerResponse(StatusCodes.Status400BadRequest, type: typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(StatusCodes.Status401Unauthorized, Description = "Unauthorized")]
        [SwaggerResponse(StatusCodes.Status404NotFound, type: typeof(string))]
        [SwaggerResponse(StatusCodes.Status500InternalServerError, type: typeof(ServerErrorResult))]
        public async Task<OperationResultContract> UpdateArcGisPortalLayer(MapArcgisPortalLayerRestApiContract contract, Guid mapId, Guid missionId)
        {
            return await service.UpdateArcGisPortalLayer(mapId, missionId, contract);
        }


        /// <summary>
        /// clientId is not in the route template, so under ApiController it binds from the query
        /// string. It goes to the service together with the map and mission ids.
        /// </summary>
        [Authorize]
        [HttpDelete("arcgis-portal-layer")]
        [SwaggerResponse(StatusCodes.Status200OK)]
        [SwaggerResponse(StatusCodes.Status400BadRequest, type: typeof(CX5BadRequestObjectResult))]
        [SwaggerResponse(StatusCodes.Status401Unauthorized, Description = "Unauthorized")]
        [SwaggerResponse(StatusCodes.Status404NotFound, type: typeof(string))]
        [SwaggerResponse(StatusCodes.Status500InternalServerError, type: typeof(ServerErrorResult))]
        public async Task<OperationResultContract> DeleteArcGisPortalLayer(Guid mapId, Guid missionId, Guid clientId)
        {
            return await service.DeleteArcGisPortalLayer(mapId, missionId, clientId);
        }

        /// <summary>
        /// Returns the service's list of portal layers for the map unchanged.
        /// </summary>
        [Authorize]
        [HttpGet("arcgis-portal-layer")]
        [SwaggerResponse(StatusCodes.Status200OK)]
        [SwaggerResponse(StatusCodes.Status401Unauthorized, Description = "Unauthorized")]
        [SwaggerResponse(StatusCodes.Status404NotFound, type: typeof(string))]
        [SwaggerResponse(StatusCodes.Status500InternalServerError, type: typeof(ServerErrorResult))]
        public async Task<List<MapArcgisPortalLayerRestApiContract>> GetArcGisPortalLayers(Guid mapId, Guid missionId)
        {
            return await service.GetArcGisPortalLayers(mapId, missionId);
        }
    }
}
