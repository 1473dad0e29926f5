/*
 * Returns the resource markers of a station to callers holding the StationCockpit_Read right,
 * which is applied to the whole controller along with authentication.
 */
using MiviZo.Attributes.Authorization;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.MapObjects.Resources;
using DomainServices.Interfaces.Maps;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Http;
using PermissionRightsEnum = Common.Enums.EntityEnums.PermissionRightsEnum;

namespace MiviZo.Controllers.MapObjects;

[Authorize]
[ApiController]
[Route("api/stationCockpit")]
[HasAnyRight(PermissionRightsEnum.StationCockpit_Read)]
public class StationCockpitMapObjectController : Controller
{
    private IMapObjectService mapObjectService;

    public StationCockpitMapObjectController(
        IMapObjectService mapObjectService)
    {
        this.mapObjectService = mapObjectService;
    }

    [HttpGet("resources")]
    public async Task<ActionResult<IEnumerable<GetResourceMarkerContract>>> GetAllResourcesForStation()
    {
        // The service method takes no department argument, so which station's resources come back
        // depends on the identity and context the service sees for the current caller.
        var contracts = await mapObjectService.GetResourceMarkersForDepartmentAsync();
        return Ok(contracts);
    }
}
