/*
 * Records changes to links between maps as map events instead of writing them directly. Add,
 * update and delete each convert the submitted operation contract into an event tagged Add, Update
 * or Remove and pass it to the map event facade. Reads go the other way and ask the facade for the
 * most recent event for one map and linked map pair. Every action requires authentication and the
 * TacticalMap license feature.
 */
using MiviZo.Attributes.Authorization;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Maps.Events;
using DomainServices.Contracts.Maps.Operations;
using DomainServices.Interfaces.Maps;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Common.Enums.EntityEnums;

namespace MiviZo.Controllers.Maps;

[ApiController]
[Authorize]
[Route("api/map-linked-map")]
[HasLicenseFeature("TacticalMap")]
public class MapLinkedMapController : Controller
{
    private readonly IMapEventFacade mapEventFacade;

    public MapLinkedMapController(IMapEventFacade mapEventFacade)
    {
        this.mapEventFacade = mapEventFacade;
    }

    [HttpGet("{linkedMapId}/last/{mapId}")]
    public async Task<ActionResult<GetLastEventResultContract>> GetLastEvent(Guid mapId, Guid linkedMapId)
    {
        // Both route ids are placed in the query contract. The route puts linkedMapId first, but
        // the method parameters are bound by name, so their order does not matter.
        var contract = new GetLastMapLinkedMapEventContract
        {
            MapId = mapId,
            LinkedMapId = linkedMapId
        };

        var result = await mapEventFacade.GetLastMapLinkedMapEventAsync(contract);

        // The facade's contract is returned directly, and the implicit ActionResult<T> conversion
        // sends it as a 200.
        return result;
    }

    [HttpPost]
    public async Task<ActionResult<OperationResultContract>> AddMapLinkedMap(StoreMapLinkedMapOperationContract contract)
    {
        // Add, update and delete differ only in the MapEventType passed here. All three reach the
        // facade through the same AddEventAsync call.
        var mapEvent = contract.ToEventContract(MapEventType.Add);

        var result = await mapEventFacade.AddEventAsync(mapEvent);

        return Ok(result);
    }

    [HttpPut]
    public async Task<ActionResult<OperationResultContract>> UpdateMapLinkedMap(StoreMapLinkedMapOperationContract contract)
    {
        var mapEvent = contract.ToEventContract(MapEventType.Update);

        var result = await mapEventFacade.AddEventAsync(mapEvent);

        return Ok(result);
    }

    [HttpDelete("{linkedMapId}")]
    public async Task<IActionResult> DeleteMapLinkedMap(StoreMapLinkedMapOperationContract contract)
    {
        // Under [ApiController] the contract is bound from the request body even for this DELETE.
        // The linkedMapId route segment is not bound to any parameter.
        var mapEvent = contract.ToEventContract(MapEventType.Remove);

        var result = await mapEventFacade.AddEventAsync(mapEvent);

        return Ok(result);
    }
}
