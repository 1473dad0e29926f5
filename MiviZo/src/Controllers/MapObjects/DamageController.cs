/*
 * Exposes the damage markers of one map to authenticated callers for listing, updating and
 * deleting. Each action hands its input to the map object service and returns the result in a 200
 * response.
 */
using DomainServices.Contracts.MapObjects.Damages;
using DomainServices.Interfaces.Maps;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.MapObjects;

[ApiController]
[Authorize]
public class DamageController : Controller
{
    private readonly IMapObjectService mapObjectService;

    public DamageController(IMapObjectService mapObjectService)
    { 
        this.mapObjectService = mapObjectService;
    }

    #region API
    [HttpGet("api/map/{mapId}/objects/damage")]
    public async Task<ActionResult<IEnumerable<GetDamageMarkerContract>>> GetAll(Guid mapId)
    {
        var result = await mapObjectService.GetDamageMarkersAsync(mapId);

        return Ok(result);
    }

    /// <summary>
    /// [ApiController] binds the whole contract from the request body. The mapId and damageId route
    /// segments are not bound to any parameter, so the service sees only what the body carries.
    /// </summary>
    [HttpPut("api/map/{mapId}/objects/damage/{damageId}")]
    public async Task<ActionResult<DomainServices.Contracts.Common.OperationResultContract>> Update(UpdateDamageMarkerContract contract)
    {
        var result = await mapObjectService.UpdateDamageMarkerAsync(contract);

        return Ok(result);
    }

    /// <summary>
    /// Success or failure is reported inside the OperationResultContract, so the HTTP status is 200
    /// in both cases.
    /// </summary>
    [HttpDelete("api/map/{mapId}/objects/damage/{damageId}")]
    public async Task<ActionResult<DomainServices.Contracts.Common.OperationResultContract>> Delete(Guid mapId, Guid damageId)
    {
        var result = await mapObjectService.DeleteDamageMarkerAsync(mapId, damageId);

        return Ok(result);
    }
    #endregion
}
