/*
 * Read-only endpoint that returns the full list of victim triage locations from the service, with
 * no filtering or paging.
 */
using MiviZo.RestApi.Contracts.Victim;
using MiviZo.RestApi.Controllers.Base;
using MiviZo.RestApi.Interfaces;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;

namespace MiviZo.RestApi.Controllers;

[ApiController]
[ApiVersion("1.0")]
[Route("api/v{version:apiVersion}/rest-api/victim-triage-location")]
public class VictimTriageLocationController(IVictimTriageLocationRestApiService service) : BaseRestApiController
{
	[SwaggerResponse(200)]
	[SwaggerResponse(401, "Unauthorized")]
	[SwaggerResponse(500, type: typeof(Common.Exceptions.ServerErrorResult))]
	[HttpGet]
	[Authorize]
	public async Task<ActionResult<List<VictimTriageLocationRestApiContract>>> Get()
	{
		// The list is returned directly, so an empty result is still a 200.
		return await service.Get();
	}
}
