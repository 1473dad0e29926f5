/*
 * Serves the inherited GPS and FMS endpoints under the ignisacp-resource route, backed by the
 * Ignis ACP service. It adds a full resource update that also records an offset.
 */
using MiviZo.AgentsApi.Contracts.Resources;
using MiviZo.AgentsApi.Interfaces;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.AgentsApi.Controllers;

[ApiController]
[Route("api/agents-api/ignisacp-resource")]
public class IgnisACPResourceController : BaseResourceController<IIgnisACPResourceService>
{
	private readonly IIgnisOffsetService ignisOffsetService;
	public IgnisACPResourceController(
		IIgnisACPResourceService ignisACPService,
		IIgnisOffsetService ignisOffsetService) : base(ignisACPService)
	{
		this.ignisOffsetService = ignisOffsetService;
	}


	[HttpPost("resource")]
	[Authorize]
	public async Task<IActionResult> UpdateResource([FromBody] UpdateResourceContract updateResourceContract)
	{
		// The offset is saved first. If saving it throws, the update never runs; if the update
		// fails, the saved offset stays.
		await ignisOffsetService.SaveOffset(updateResourceContract.Offset);
		return Ok(await service.UpdateResourece(updateResourceContract));
	}
}
