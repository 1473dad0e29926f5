/*
 * Stores changes to a map's resource layer as events through the map event facade and returns the
 * latest such event. Access requires authentication and the TacticalMap license feature.
 */
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Maps.Events;
using DomainServices.Contracts.Maps.Operations;
using DomainServices.Interfaces.Maps;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using MiviZo.Attributes.Authorization;
using Common.Enums.EntityEnums;

namespace MiviZo.Controllers.Maps;

[ApiController]
[Authorize]
[Route("api/map-resource-layer")]
[HasLicenseFeature("TacticalMap")]
public class MapResourceLayerController : Controller
{
    private readonly IMapEventFacade mapEventFacade;

    public MapResourceLayerController(IMapEventFacade mapEventFacade)
    {
        this.mapEventFacade = mapEventFacade;
    }

    [HttpGet("last/{mapId}")]
    public async Task<ActionResult<GetLastEventResultContract>> GetLastResourceLayerEvent(Guid mapId)
    {
        var contract = new GetLastMapResourceLayerEventContract
        {
            MapId = mapId
        };

        var result = await mapEventFacade.GetLastMapResourceLayerEventAsync(contract);

        // The facade's contract is returned directly, and the implicit ActionResult<T> conversion
        // sends it with status 200.
        return result;
    }

    [HttpPut("{mapId}")]
    public async Task<ActionResult<OperationResultContract>> UpdateResourceLayer(StoreMapResourceLayerOperationContract contract)
    {
        // This conversion is called without an event type, unlike the linked map conversions, and
        // the body contract supplies all of the data. The mapId route segment is not bound to any
        // parameter.
        var mapEvent = contract.ToEventContract();

        var result = await mapEventFacade.AddEventAsync(mapEvent);

        return Ok(result);
    }
}
