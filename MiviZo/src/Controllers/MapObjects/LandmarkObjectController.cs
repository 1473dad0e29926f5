/*
 * Returns the landmark object markers of one map to authenticated callers by delegating to the map
 * object service.
 */
using DomainServices.Interfaces.Maps;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.MapObjects;

[ApiController]
[Authorize]
public class LandmarkObjectController : Controller
{
    private readonly IMapObjectService mapObjectService;

    public LandmarkObjectController(IMapObjectService mapObjectService)
    {
        this.mapObjectService = mapObjectService;
    }
    #region API
    [HttpGet("api/map/{mapId}/objects/landmark-object")]
    public async Task<IActionResult> GetAll(Guid mapId)
    {
        var result = await mapObjectService.GetLandmarkObjectMarkersAsync(mapId);

        return Ok(result);
    }
    #endregion
}
