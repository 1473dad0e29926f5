/*
 * Exposes one read-only endpoint that returns the mission markers of a map, passing the route's
 * mapId to IMapObjectService and wrapping its result in 200 OK. The class carries only
 * [Authorize], with no right or license check.
 */
using DomainServices.Interfaces.Maps;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.MapObjects
{
    [Authorize]
    [ApiController]
    public class MissionController : Controller
    {
        private readonly IMapObjectService mapObjectService;

        public MissionController(
            IMapObjectService mapObjectService)
        {
            this.mapObjectService = mapObjectService;
        }

        [HttpGet("api/map/{mapId}/objects/mission")]
        public async Task<ActionResult<IEnumerable<DomainServices.Contracts.MapObjects.Missions.GetMissionMarkerContract>>> GetAll(Guid mapId)
        {
            var contracts = await mapObjectService.GetMissionMarkersAsync(mapId);
            return Ok(contracts);
        }
    }
}
