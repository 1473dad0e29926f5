/*
 * Accepts an authorized POST of a status report under version 2.0 of the branemex-status route and
 * stores it as a site setting through the settings service.
 */
using Microsoft.AspNetCore.Mvc;

using MiviZo.AgentsApi.Contracts.Branemex;
using DomainServices.Interfaces.Administration.SiteSettings;
using DomainServices.Settings.Sites.Types;
using Microsoft.AspNetCore.Authorization;

namespace MiviZo.AgentsApi.Controllers;

[Route("api/v{version:apiVersion}/agents-api/branemex-status")]
[ApiController]
[ApiVersion("2.0")]
public class BranemexStatusController : Controller
{
    private readonly IBranemexSettingsService branemexSettingsService; 

	public BranemexStatusController(IBranemexSettingsService branemexSettingsService)
	{
		this.branemexSettingsService = branemexSettingsService;
	}

	
    [HttpPost]
    [Authorize]
    public async Task<IActionResult> Save(BranemexStatusContract contract)
    {
        // The contract's CurrentTime goes into the setting's Time field. The empty 200 is sent
        // only after the update completes, and any exception from the service propagates instead.
        await branemexSettingsService.UpdateBranemexStatus(new BranemexStatusSetting
        {
            BranemexStatusEnum = contract.BranemexStatusEnum,
            Time = contract.CurrentTime
        });

        return Ok();   
    }
}
