/*
 * Exposes one authorized GET endpoint that takes a site code from the route and returns that
 * site's agents configuration. The code goes unchanged to the injected configuration service, and
 * whatever it returns is wrapped in a 200 response.
 */
using MiviZo.AgentsApi.Helpers;
using DomainServices.Interfaces.Agents;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.AgentsApi.Controllers
{
    [Route("api/agents-api/agents-configurations")]
    public class AgentsConfigurationsController : Controller
    {
        private readonly IAgentsConfigurationService agentsConfigurationService;

        public AgentsConfigurationsController(IAgentsConfigurationService agentsConfigurationService)
        {
            this.agentsConfigurationService = agentsConfigurationService;
        }

        [HttpGet]
        [Route("{siteCode}")]
        [Authorize]
        public async Task<IActionResult> AgentsConfiguration(string siteCode)
        {
            return Ok(await agentsConfigurationService.GetAgentsConfigurationsAsync(siteCode));
        }
    }
}
