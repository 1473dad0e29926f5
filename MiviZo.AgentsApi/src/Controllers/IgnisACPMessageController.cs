/*
 * Accepts an authorized POST of an Ignis ACP message, passes it to the message service and returns
 * that service's response in a 200 result.
 */
using MiviZo.AgentsApi.Contracts.Message;
using MiviZo.AgentsApi.Interfaces;

using DomainServices.Settings.Sites;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.AgentsApi.Controllers;

[ApiController]
[Route("api/agents-api/ignisacp-message")]
public class IgnisACPMessageController : ControllerBase
{
	private readonly ISiteSettingsProvider siteSettingsProvider;
	private readonly IIgnisACPMessageService ignisACPMessageService;
	public IgnisACPMessageController(ISiteSettingsProvider siteSettingsProvider,
		IIgnisACPMessageService ignisACPMessageService)
	{
		this.siteSettingsProvider = siteSettingsProvider;
		this.ignisACPMessageService = ignisACPMessageService;
	}


	/// <summary>
	/// The action route is appended to the controller route, giving
	/// api/agents-api/ignisacp-message/message. Unlike the versioned controllers, this route has no
	/// version segment.
	/// </summary>
	[HttpPost("message")]
	[Authorize]
	public async Task<IActionResult> SaveMessage([FromBody] IgnisACPMessageContract contract)
	{
		return Ok(await ignisACPMessageService.SaveMessage(contract));
	}
}
