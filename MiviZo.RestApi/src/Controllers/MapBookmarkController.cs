/*
 * Exposes the bookmarks of a mission map over REST. Each action hands the map id and request data
 * to the injected map service and returns its result unchanged. The mission and takeover-history
 * repositories and the mission service are only passed on to the base class constructor.
 */
using MiviZo.RestApi.Contracts.Maps;
using MiviZo.RestApi.Controllers.Base;
using MiviZo.RestApi.Interfaces;
using Common.Exceptions;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Missions;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MiviZo.RestApi.Controllers;

[ApiController]
[ApiVersion("1.0")]
[Route("api/v{version:apiVersion}/rest-api/mission/{missionId}/map/{mapId}/bookmark")]
public class MapBookmarkController : BaseMapController
{
    /// <summary>
    /// Map service that does all bookmark reads and writes for this controller; it is protected, so
    /// subclasses can use it as well.
    /// </summary>
    protected readonly IMapRestApiService service;

    public MapBookmarkController(
        IMapRestApiService service,
        IRepository<Mission> missionRepository, IRepository<ElsMissionTakeOverHistory> elsMissionTakeOverHistoryRepository, IMissionService missionService)
        : base(missionRepository, elsMissionTakeOverHistoryRepository, missionService)
    {
        this.service = service;
    }

    [SwaggerResponse(200)]
    [SwaggerResponse(400, type: typeof(CX5BadRequestObjectResult))]
    [SwaggerResponse(401, "Unauthorized")]
    [SwaggerResponse(404, type: typeof(string))]
    [SwaggerResponse(500, type: typeof(ServerErrorResult))]
    [Authorize]
    [HttpPost]
    public async Task<OperationResultContract> Add(MapBookmarkRestApiContract contract, Guid mapId, Guid missionId)
    {
        // Adds the bookmark to the map named by mapId; success or failure comes back from the
        // service in the result contract.
        return await service.AddBookmark(mapId, contract);
    }

    [SwaggerResponse(200)]
    [SwaggerResponse(400, type: typeof(CX5BadRequestObjectResult))]
    [SwaggerResponse(401, "Unauthorized")]
    [SwaggerResponse(404, type: typeof(string))]
    [SwaggerResponse(500, type: typeof(ServerErrorResult))]
    [Authorize]
    [HttpPut]
    public async Task<OperationResultContract> Update(MapBookmarkRestApiContract contract, Guid mapId, Guid bookMarkId, Guid missionId)
    {
        // Both the map id and the bookmark id go to the service, so it can find that bookmark
        // within that map.
        return await service.UpdateBookmark(mapId, bookMarkId, contract);
    }

    [SwaggerResponse(200)]
    [SwaggerResponse(401, "Unauthorized")]
    [SwaggerResponse(404, type: typeof(string))]
    [SwaggerResponse(500, type: typeof(ServerErrorResult))]
    [Authorize]
    [HttpGet]
    public async Task<List<MapBookmarkRestApiContract>> GetAllBookmark(Guid mapId, Guid missionId)
    {
        // Returns the bookmarks the service lists for the map, as REST contracts.
        return await service.GetAllBookmark(mapId);
    }
}
