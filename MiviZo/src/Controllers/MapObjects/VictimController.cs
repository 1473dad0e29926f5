/*
 * Serves victim markers of a map: listing all markers of a map, updating one, and reading
 * telemetry data by id. Each action calls IMapObjectService and wraps its result in a 200
 * response. Authorize on the class requires an authenticated user for every action, and each
 * action spells out its full route.
 */
using DomainServices.Contracts.Common;
using DomainServices.Contracts.MapObjects.Telemetry;
using DomainServices.Contracts.MapObjects.Victims;
using DomainServices.Interfaces.Maps;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.MapObjects;

[Authorize]
[ApiController]
public class VictimController : Controller
{
    private readonly IMapObjectService mapObjectService;

    public VictimController(IMapObjectService mapObjectService)
    {
        this.mapObjectService = mapObjectService;
    }

    [HttpGet("api/map/{mapId}/objects/victim")]
    public async Task<ActionResult<IEnumerable<GetVictimMarkerContract>>> GetAll(Guid mapId)
    {
        var list = await mapObjectService.GetVictimMarkersAsync(mapId);
        // An empty result still returns 200.
        return Ok(list);
    }

    [HttpPut("api/map/{mapId}/objects/victim/{victimId}")]
    public async Task<ActionResult<OperationResultContract>> Update(UpdateVictimMarkerContract contract)
    {
        var vResult = await mapObjectService.UpdateVictimMarkerAsync(contract);

        // Ok returns 200 whatever result the service reports.
        return Ok(vResult);
    }

    [HttpGet("api/map/objects/victim/telemetry/{telemetryId}")]
    public async Task<ActionResult<GetTelemetryContract>> GetTelemetryData(string telemetryId)
    {
        // The telemetry id is taken from the route as a string.
        var result = await mapObjectService.GetTelemetryDataForVictim(telemetryId);
        return Ok(result);
    }
}
