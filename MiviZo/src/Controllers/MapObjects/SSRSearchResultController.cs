/*
 * Lists the "person found" markers that SSR search results place on a map, and hides a single
 * person from a result on that map. Both actions forward to IMapObjectService and return its
 * output in 200 OK.
 */
using DomainServices.Contracts.Common;
using DomainServices.Contracts.MapObjects.SSR;
using DomainServices.Interfaces.Maps;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;

namespace MiviZo.Controllers.MapObjects
{
    [Authorize]
    [ApiController]
    public class SSRSearchResultController : Controller
    {
        private readonly IMapObjectService mapObjectService;

        public SSRSearchResultController(
            IMapObjectService mapObjectService)
        {
            this.mapObjectService = mapObjectService;
        }

        [HttpGet("api/map/{mapId}/objects/ssrSearchResult/person")]
        public async Task<IActionResult> GetAll(Guid mapId)
        {
            var contracts = await mapObjectService.GetSSRPersonFoundMarkers(mapId);
            return Ok(contracts);
        }

        [HttpPut("api/map/{mapId}/objects/ssrSearchResult/person")]
        public async Task<IActionResult> HideFromMap(Guid mapId, [FromBody] HideSSRPersonFoundContract contract)
        {
            // PersonIndex must be set in the body, because .Value on a null nullable throws. The
            // index picks one person within the search result named by SSRResultId.
            var result = await mapObjectService.HideSSRPersonSearchOnMap(mapId, contract.SSRResultId, contract.PersonIndex.Value);
            return Ok(result);
        }
    }
}
