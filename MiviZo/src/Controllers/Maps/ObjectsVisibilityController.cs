/*
 * Reads and saves the visibility of objects on a map for authenticated callers with the
 * TacticalMap license feature, passing each request straight to the visibility service.
 */
using MiviZo.Attributes.Authorization;
using DomainServices.Contracts.Maps.Events;
using DomainServices.Interfaces.Maps;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Maps;

[Authorize]
[Route("api/map/objects-visibility")]
[ApiController]
[HasLicenseFeature("TacticalMap")]
public class ObjectsVisibilityController : Controller
{
    private readonly IMapObjectsVisibilityService mapObjectItemService;

    public ObjectsVisibilityController(IMapObjectsVisibilityService mapObjectItemService)
    {
        this.mapObjectItemService = mapObjectItemService;
    }

    [HttpGet("{mapId}")]
    public async Task<IActionResult> GetAllAsync(Guid mapId)
    {
        var result = await mapObjectItemService.GetMapObjectItems(mapId);

        return Ok(result);
    }

    [HttpPost]
    public async Task<IActionResult> Update(MapLayerEventContract contract)
    {
        // Saving is a POST of a MapLayerEventContract to the base route, with no map id in the
        // URL, so the map reaches the service only through the body contract.
        var result = await mapObjectItemService.SaveMapObjectItems(contract);

        return Ok(result);
    }
}
