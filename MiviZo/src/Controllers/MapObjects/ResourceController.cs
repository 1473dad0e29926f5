/*
 * Exposes HTTP endpoints over the resource markers of a map: listing them, listing them separated,
 * reading telemetry for a resource, updating, deleting and reading position history. Each action
 * forwards its inputs to IMapObjectService and wraps the result in 200 OK. Every call needs an
 * authenticated user and the "Resources" license feature, and history additionally needs
 * "DataLakeConnector".
 */
using MiviZo.Attributes.Authorization;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Security;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using PermissionRightsEnum = Common.Enums.EntityEnums.PermissionRightsEnum;
using DomainServices.Interfaces.Maps;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.MapObjects.Resources;
using DomainServices.Contracts.MapObjects.Telemetry;

namespace MiviZo.Controllers.MapObjects
{
    /// <summary>
    /// The class-level HasLicenseFeature applies to every action, so a tenant without "Resources"
    /// cannot reach any endpoint here, telemetry included.
    /// </summary>
    [Authorize]
    [ApiController]
    [HasLicenseFeature("Resources")]
    public class ResourceController : Controller
    {
        private readonly IMapObjectService mapObjectService;

        public ResourceController(
            IMapObjectService mapObjectService)
        {
            this.mapObjectService = mapObjectService;
        }

        [HttpGet("api/map/{mapId}/objects/resource")]
        public async Task<ActionResult<IEnumerable<GetResourceMarkerContract>>> GetAll(Guid mapId)
        {
            var contracts = await mapObjectService.GetResourceMarkersAsync(mapId);
            return Ok(contracts);
        }

        [HttpGet("api/map/{mapId}/objects/resource/separate")]
        public async Task<ActionResult<IEnumerable<GetResourceMarkerContract>>> GetAllSeparated(Guid mapId)
        {
            var contracts = await mapObjectService.GetResourceMarkersSeparatedAsync(mapId);
            return Ok(contracts);
        }

        /// <summary>
        /// This route has no mapId; the lookup is keyed only by the telemetry id string. The
        /// service may return null, and that value is passed through to Ok.
        /// </summary>
        [HttpGet("api/map/objects/resource/telemetry/{telemetryId}")]
        public async Task<ActionResult<GetTelemetryContract?>> GetTelemetryDataForResource(string telemetryId)
        {
            var result = await mapObjectService.GetTelemetryDataForResource(telemetryId);
            return Ok(result);
        }

        /// <summary>
        /// Only the contract reaches the service; the route's mapId and resourceId are not bound as
        /// separate parameters.
        /// </summary>
        [HttpPut("api/map/{mapId}/objects/resource/{resourceId}")]
        public async Task<ActionResult<OperationResultContract>> Update(UpdateResourceMarkerContract contract)
        {
            var result = await mapObjectService.UpdateResourceMarkerAsync(contract);
            return Ok(result);
        } 
        
        [HttpDelete("api/map/{mapId}/objects/resource/{resourceId}")]
        public async Task<ActionResult<OperationResultContract>> Delete(
            Guid mapId,
            Guid resourceId)
        {
            var result = await mapObjectService.DeleteResourceMarkerAsync(mapId, resourceId);
            return Ok(result);
        }

        /// <summary>
        /// Both license attributes must pass. mapId is bound from the route, while missionId,
        /// resourceId and the two optional dates are not in the template, so [ApiController] binds
        /// them from the query string. A null date is passed to the service unchanged.
        /// </summary>
        [HasLicenseFeature("DataLakeConnector")]
        [HttpGet("api/map/{mapId}/objects/resource/history")]
        public async Task<ActionResult<IEnumerable<ResourceMarkerHistoryDto>>> GetResourceMarkerHistory(
            Guid mapId,
            Guid missionId,
            Guid resourceId,
            DateTime? startDate,
            DateTime? endDate)
        {
            var result = await mapObjectService.GetResourceMarkerHistoryAsync(mapId, missionId, resourceId, startDate, endDate);
            return Ok(result);
        }
    }
}
