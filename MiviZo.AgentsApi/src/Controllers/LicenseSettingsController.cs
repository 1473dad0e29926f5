/*
 * Returns agent license information from the license service through an authorized GET, at
 * license-settings under the version 2.0 department route.
 */
using MiviZo.AgentsApi.Interfaces;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.AgentsApi.Controllers;

[Route("api/v{version:apiVersion}/agents-api/department")]
[ApiController]
[ApiVersion("2.0")]
public class LicenseSettingsController : Controller
{
	private readonly ILicenseService licenseService;

	public LicenseSettingsController(
		ILicenseService licenseService)
	{
		this.licenseService = licenseService;
	}

	[HttpGet]
	[Authorize]
	[Route("license-settings")]
	public async Task<IActionResult> Get()
	{
		// The service result is returned unchanged inside a 200 response.
		return Ok(await licenseService.GetBranemexAgentLicenseInformation());
	}
}
