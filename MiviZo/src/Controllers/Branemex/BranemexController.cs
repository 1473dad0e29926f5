/*
 * Exposes one authenticated GET endpoint that reads the Branemex status setting from the injected
 * site settings provider and returns its value as JSON.
 */
using DomainServices.Settings.Sites;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System.Threading.Tasks;

namespace MiviZo.Controllers.Branemex;

[Authorize]
[Route("api/branemex")]
[Produces("application/json")]
public class BranemexController : Controller
{
	private readonly ISiteSettingsProvider siteSettingsProvider;

	public BranemexController(ISiteSettingsProvider siteSettingsProvider)
	{
		this.siteSettingsProvider = siteSettingsProvider;
	}

	[HttpGet]
	public async Task<IActionResult> GetBranemexStatus()
	{
		// The lambda only selects which setting to read, and the provider resolves that setting's
		// value asynchronously.
		var branemexStatus = await siteSettingsProvider.GetValueAsync(s => s.BranemexStatusSetting);

		return Ok(branemexStatus);
	}
}
