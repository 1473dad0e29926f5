/*
 * Exposes HTTP endpoints to list, update and delete the organogram-area markers of a map, each a
 * thin pass-through to IMapObjectService. Update and delete return the service's
 * OperationResultContract inside 200 OK, so success or failure is read from the response body
 * rather than the status code.
 */
using MiviZo.Attributes.Authorization;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Security;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using PermissionRightsEnum = Common.Enums.EntityEnums.PermissionRightsEnum;
using DomainServices.Interfaces.Maps;
using DomainServices.Contracts.MapObjects.OrganogramAreas;
using DomainServices.Contracts.Common;

namespace MiviZo.Controllers.MapObjects
{
    [Authorize]
    [ApiController]
    public class OrganogramAreaController : Controller
    {
        private readonly IMapObjectService mapObjectService;

        public OrganogramAreaController(
            IMapObjectService mapObjectService)
        {
            this.mapObjectService = mapObjectService;
        }

        [HttpGet("api/map/{mapId}/objects/organogram-area")]
        public async Task<ActionResult<IEnumerable<GetOrganogramAreaMarkerContract>>> GetAll(Guid mapId)
        {
            var contracts = await mapObjectService.GetOrganogramAreaMarkersAsync(mapId);
            return Ok(contracts);
        }

        /// <summary>
        /// The route names mapId and organogramAreaId, but only the body contract is handed to the
        /// service, so the marker to change is identified by what the contract itself carries.
        /// </summary>
        [HttpPut("api/map/{mapId}/objects/organogram-area/{organogramAreaId}")]
        public async Task<ActionResult<OperationResultContract>> Update(
          [FromBody] UpdateOrganogramAreaMarkerContract contract)
        {
            var result = await mapObjectService.UpdateOrganogramAreaMarkerAsync(contract);
            return Ok(result);
        } 
        
        /// <summary>
        /// Both identifiers come from the route; the service decides what happens when the area
        /// does not exist on that map.
        /// </summary>
        [HttpDelete("api/map/{mapId}/objects/organogram-area/{organogramAreaId}")]
        public async Task<ActionResult<OperationResultContract>> Delete(
            Guid mapId,
            Guid organogramAreaId)
        {
            var result = await mapObjectService.DeleteOrganogramAreaMarkerAsync(mapId, organogramAreaId);
            return Ok(result);
        }
    }
}
