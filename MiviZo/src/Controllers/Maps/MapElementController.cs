/*
 * Exposes map element changes as HTTP endpoints, all gated by authorization and the TacticalMap
 * license feature. Each write endpoint turns the request contract into a MapElementEventContract
 * and passes it to the same facade call, AddEventAsync. Add, update and move differ only in the
 * event type they pass, while delete uses the remove contract's parameterless conversion. The read
 * endpoint asks the facade for the most recent element event of one map and client.
 */
using MiviZo.Attributes.Authorization;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Maps.Events;
using DomainServices.Contracts.Maps.Operations;
using DomainServices.Interfaces.Maps;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Maps
{
    [Authorize]
    [ApiController]
    [Route("api/map-element")]
    [HasLicenseFeature("TacticalMap")]
    public class MapElementController : Controller
    {
        private readonly IMapEventFacade mapEventFacade;

        public MapElementController(IMapEventFacade mapEventFacade)
        {
            this.mapEventFacade = mapEventFacade;
        }

        /// <summary>
        /// Both ids come from the route and bind by name, so the template order (client, then map)
        /// does not need to match the parameter order.
        /// </summary>
        [HttpGet("{clientId}/last/{mapId}")]
        public async Task<ActionResult<GetLastEventResultContract>> GetLastEvent(Guid mapId, Guid clientId)
        {
            GetLastEventResultContract data = await mapEventFacade.GetLastMapElementEventAsync(new GetLastMapElementEventContract
            {
                MapId = mapId,
                ClientId = clientId
            });

            return Ok(data);
        }

        [HttpPost]
        public async Task<ActionResult<OperationResultContract>> AddElement(StoreMapElementOperationContract contract)
        {
            MapElementEventContract mapEvent = contract.ToEventContract(Common.Enums.EntityEnums.MapEventType.Add);

            OperationResultContract data = await mapEventFacade.AddEventAsync(mapEvent);

            return Ok(data);
        }

        /// <summary>
        /// The clientId segment only selects the route; the element data itself is bound from the
        /// request body contract.
        /// </summary>
        [HttpPut("{clientId}")]
        public async Task<IActionResult> UpdateElement(StoreMapElementOperationContract contract)
        {
            MapElementEventContract mapEvent = contract.ToEventContract(Common.Enums.EntityEnums.MapEventType.Update);

            return Ok(await mapEventFacade.AddEventAsync(mapEvent));
        }

        [HttpDelete("{clientId}")]
        public async Task<IActionResult> DeleteElement(StoreMapElementRemoveOperationContract contract)
        {
            // Unlike the other writes, this conversion takes no event type argument.
            MapElementEventContract mapEvent = contract.ToEventContract();

            return Ok(await mapEventFacade.AddEventAsync(mapEvent));
        }

        [HttpPut("{clientId}/position")]
        public async Task<IActionResult> MoveElement(StoreMapElementOperationContract contract)
        {
            MapElementEventContract mapEvent = contract.ToEventContract(Common.Enums.EntityEnums.MapEventType.Move);

            return Ok(await mapEventFacade.AddEventAsync(mapEvent));
        }
    }
}
