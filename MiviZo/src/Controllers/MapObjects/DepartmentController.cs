/*
 * Lists the department markers of one map for authenticated callers by passing the route's mapId
 * to the map object service and returning its result unchanged in a 200. The class has no
 * [ApiController], but mapId is still bound from the route template by its name.
 */
using DomainServices.Contracts.MapObjects.Missions;
using DomainServices.Interfaces.Maps;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.MapObjects;

[Authorize]
public class DepartmentController : Controller
{
    private readonly IMapObjectService mapObjectService;

    public DepartmentController (IMapObjectService mapObjectService) 
    { 
        this.mapObjectService = mapObjectService;
    }

    #region API
    [HttpGet("api/map/{mapId}/objects/departments")]
    public async Task<ActionResult<IEnumerable<GetDepartmentMarkerContract>>> GetAll(Guid mapId)
    {
        var result = await mapObjectService.GetDepartmentMarkerAsync(mapId);

        return Ok(result);
    }
    #endregion
}
