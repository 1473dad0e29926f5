/*
 * Serves resource data for the station cockpit, station view and resource view screens, plus the
 * FMS colour list, under api/resources. The class carries the Resources license feature attribute.
 * Each action hands its route id or body contract to a service and wraps the awaited result in a
 * 200 response. Without [ApiController], a route segment that is not a valid Guid fails model
 * binding and leaves the parameter as Guid.Empty. The action still runs, so the service receives
 * Guid.Empty.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Contracts.Mission.Resources;
using Contracts.Resources;
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Interfaces.Administration.Resources;
using Microsoft.AspNetCore.Mvc;
using MiviZo.RestApi.Interfaces;
using MiviZo.Attributes.Authorization;

namespace MiviZo.Controllers.Resources
{
    [Route("api/resources")]
    [Produces("application/json")]
    [HasLicenseFeature("Resources")]
    public class ResourcesController : ControllerBase
    {
        private readonly IResourceService resourceService;
        private readonly IResourceRestApiService resourceRestApiService;
        private readonly IResourcesFmsColorsService resourcesFmsColorsService;

        public ResourcesController(IResourceService resourceService, IResourceRestApiService resourceRestApiService, IResourcesFmsColorsService resourcesFmsColorsService)
        {
            this.resourceService = resourceService;
            this.resourceRestApiService = resourceRestApiService;
            this.resourcesFmsColorsService = resourcesFmsColorsService;
        }

        /// <summary>
        /// The id here identifies a mission resource; the predefinedResource route below takes a
        /// plain resource id instead.
        /// </summary>
        [HttpGet("station-cockpit/{missionResourceId}")]
        public async Task<ActionResult> GetSingleResourceForStationCockpit([FromRoute] Guid missionResourceId)
        {
            return Ok(await this.resourceService.GetSingleResourceForStationCockpit(missionResourceId));
        }

        [HttpGet("station-cockpit/predefinedResource/{resourceId}")]
        public async Task<ActionResult> GetSingleResourceForStationView([FromRoute] Guid resourceId)
        {
            return Ok(await this.resourceService.GetSingleResourceForStationView(resourceId));
        }

        /// <summary>
        /// All three POST lookups take the same GetResourcesForResourceViewContract as their
        /// filter. Ok() wraps the list as-is, so the list is what gets serialized, whatever the
        /// declared generic argument.
        /// </summary>
        [HttpPost("resource-view")]
        public async Task<ActionResult<ChangeResourcesMissionStatusFormContract>> GetResourcesForResourceView([FromBody] GetResourcesForResourceViewContract contract)
        {
            List<MissionResourceContract> resources = await this.resourceService.ResourcesForResourceView(contract);
            return Ok(resources);
        }

        /// <summary>
        /// The method name says resources, but it returns the full FMS colour list from the colours
        /// service, serialized directly as the 200 body.
        /// </summary>
        [HttpGet("fms-colors")]
        public async Task<List<ResourcesFmsColorsContract>> GetAllResources()
        {
            return await resourcesFmsColorsService.GetAllFmsColors();
        }

        /// <summary>
        /// One endpoint covers both id kinds. With no isMissionResource query value, the default of
        /// true makes the service treat the id as a mission resource, so plain resource ids need
        /// isMissionResource=false.
        /// </summary>
        [HttpGet("station-cockpit-resource/{resourceId}")]
        public async Task<IActionResult> GetStationCockpitResource(Guid resourceId, [FromQuery] bool isMissionResource = true)
        {
            var resource = await this.resourceService.GetStationCockpitResource(resourceId, isMissionResource);

            return Ok(resource);
        }

        /// <summary>
        /// Station view results come back as ResourceStationViewContract items.
        /// </summary>
        [HttpPost("station-view")]
        public async Task<ActionResult<ChangeResourcesMissionStatusFormContract>> ResourcesForStationView([FromBody] GetResourcesForResourceViewContract contract)
        {
            List<ResourceStationViewContract> resources = await resourceService.GetResourcesForStationView(contract);
            return Ok(resources);
        }

        /// <summary>
        /// Same request contract as above, but the service projects the results to cockpit
        /// contracts.
        /// </summary>
        [HttpPost("station-cockpit")]
        public async Task<ActionResult<ChangeResourcesMissionStatusFormContract>> ResourcesForStationCockpit([FromBody] GetResourcesForResourceViewContract contract)
        {
            List<ResourceStationCockpitContract> resources = await resourceService.GetResourcesForStationCockpit(contract);
            return Ok(resources);
        }
    }
}
