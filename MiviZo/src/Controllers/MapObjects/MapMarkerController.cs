/*
 * Provides create, list, update and delete for general map markers on one map to authenticated
 * callers. Each action is a thin pass-through to the map object service and returns either its
 * marker list or its OperationResultContract in a 200.
 */
using DomainServices.Contracts.MapObjects.MapMarkers;
using DomainServices.Interfaces.Maps;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.MapObjects;

[ApiController]
[Authorize]
public class MapMarkerController : Controller
{
    private readonly IMapObjectService mapObjectService;

    public MapMarkerController(IMapObjectService mapObjectService)
    {
        this.mapObjectService = mapObjectService;
    }

    #region API
    [HttpGet("api/map/{mapId}/objects/map-marker")]
    public async Task<ActionResult<IEnumerable<GetMapMarkerContract>>> GetAll(Guid mapId)
    {
        var result = await mapObjectService.GetMapMarkersAsync(mapId);

        return Ok(result);
    }

    /// <summary>
    /// All of the new marker's data, including the map it belongs to, comes from the body contract.
    /// The mapId route segment is not bound to any parameter here.
    /// </summary>
    [HttpPost("api/map/{mapId}/objects/map-marker")]
    public async Task<ActionResult<DomainServices.Contracts.Common.OperationResultContract>> Create(CreateMapMarkerContract contract)
    {
        var result = await mapObjectService.CreateMapMarkerAsync(contract);

        return Ok(result);
    }

    /// <summary>
    /// Update follows the same pattern as create: the route ids are not bound, and the contract
    /// from the body goes to the service unchanged.
    /// </summary>
    [HttpPut("api/map/{mapId}/objects/map-marker/{mapMarkerId}")]
    public async Task<ActionResult<DomainServices.Contracts.Common.OperationResultContract>> Update(UpdateMapMarkerContract contract)
    {
        var result = await mapObjectService.UpdateMapMarkerAsync(contract);

        return Ok(result);
    }

    /// <summary>
    /// Delete is the only action in this class that takes its identifiers from the route. It passes
    /// mapId and mapMarkerId to the service as two separate arguments.
    /// </summary>
    [HttpDelete("api/map/{mapId}/objects/map-marker/{mapMarkerId}")]
    public async Task<ActionResult<DomainServices.Contracts.Common.OperationResultContract>> Delete(Guid mapId, Guid mapMarkerId)
    {
        var result = await mapObjectService.DeleteMapMarkerAsync(mapId, mapMarkerId);

        return Ok(result);
    }
    #endregion
}
