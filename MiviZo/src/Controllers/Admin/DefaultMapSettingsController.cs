/*
 * Reads and stores the default basemap settings for the tactical map, gated on the
 * AdministrationTacticalMapBasemap license feature. Each endpoint passes straight to the map
 * settings service and returns its result unchanged.
 */
using System.Threading.Tasks;
using MiviZo.Attributes.Authorization;
using Common.Enums;
using DomainServices.Contracts.Administration.DefaultMapSettings;
using DomainServices.Interfaces.Administration.DefaultMapSettings;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Admin
{
    [ApiController]
    [Authorize]
    [Route("api/admin/default-map-settings")]
    [HasLicenseFeature("AdministrationTacticalMapBasemap")]
    public class DefaultMapSettingsController : ControllerBase
    {
        private readonly IDefaultMapSettingsService mapSettingsService;

        public DefaultMapSettingsController(IDefaultMapSettingsService mapSettingsService)
        {
            this.mapSettingsService = mapSettingsService;
        }

        [HttpGet]
        public async Task<IActionResult> Get()
        {
            var specification = await mapSettingsService.GetAsync();
            return Ok(specification);
        }

        [HttpGet("default")]
        public IActionResult GetDefault()
        {
            // Answers from the service's synchronous GetDefault, which is separate from the stored
            // settings returned by Get.
            var specification = mapSettingsService.GetDefault();
            return Ok(specification);
        }

        [HttpPost]
        public async Task<IActionResult> Post([FromBody] DefaultMapSettingsContract mapSettingsContract)
        {
            // Sends the whole settings contract to AddAsync and echoes what the service returns.
            var specification = await mapSettingsService.AddAsync(mapSettingsContract);
            return Ok(specification);
        }
    }
}
