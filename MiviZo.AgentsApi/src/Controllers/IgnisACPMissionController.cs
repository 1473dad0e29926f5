/*
 * Accepts an authorized POST of an Ignis ACP mission at api/agents-api/ignisacp-mission/mission
 * and returns the mission service's response in a 200 result.
 */
using MiviZo.AgentsApi.Contracts.Mission;
using MiviZo.AgentsApi.Interfaces;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.AgentsApi.Controllers;

[ApiController]
[Route("api/agents-api/ignisacp-mission")]
public class IgnisACPMissionController : Controller
{
	private readonly IIgnisACPMissionService ignisACPMissionService;
	public IgnisACPMissionController(
		IIgnisACPMissionService ignisACPMissionService)
	{
		this.ignisACPMissionService = ignisACPMissionService;
	}

	[HttpPost("mission")]
	[Authorize]
	public async Task<IActionResult> SaveMission([FromBody] IgnisACPMissionContract contract)
	{
		// Exceptions from the service are not caught here and reach the framework pipeline.
		return Ok(await ignisACPMissionService.SaveMission(contract));
	}
}
