/*
 * Accepts one authorized POST that copies the incoming status contract field by field into a
 * BranemexStatusSetting and passes it to IBranemexSettingsService.UpdateBranemexStatus. It returns
 * an empty 200 after the update completes and reads nothing back.
 */
using MiviZo.RestApi.Contracts.Branemex;
using Swashbuckle.AspNetCore.Annotations;
using MiviZo.RestApi.Controllers.Base;
using Common.Exceptions;
using DomainServices.Interfaces.Administration.SiteSettings;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using DomainServices.Settings.Sites.Types;
using Common;

namespace MiviZo.RestApi.Controllers;

/// <summary>
/// Receives status reports from a Branemex gateway and stores them as a site setting.
/// </summary>
[Route($"api/v{{version:apiVersion}}/{RestApiConstants.RestApiPath}/branemex-status")]
[ApiController]
[ApiVersion("1.0")]
public class BranemexStatusController : BaseRestApiController
{
    private readonly IBranemexSettingsService branemexSettingsService;

    public BranemexStatusController(IBranemexSettingsService branemexSettingsService) 
        : base()
    {
        this.branemexSettingsService = branemexSettingsService;
    }

    [HttpPost()]
    [SwaggerResponse(200)]
    [SwaggerResponse(400, null, typeof(CX5BadRequestObjectResult))]
    [SwaggerResponse(401, description: "Unauthorized")]
    [SwaggerResponse(500, null, typeof(ServerErrorResult))]
    [Authorize]
    public async Task<IActionResult> Save(BranemexStatusRestApiContract contract)
    {
        // CurrentTime from the request is stored as Time, so the recorded timestamp is the
        // caller's value, not the server's clock.
        await branemexSettingsService.UpdateBranemexStatus(new BranemexStatusSetting
        {
            BranemexIdentifier = contract.BranemexIdentifier,
            BranemexVersion = contract.BranemexVersion,
            BranemexStatusEnum = contract.BranemexStatusEnum, 
            Time = contract.CurrentTime,
            ActiveAgentStatus = contract.ActiveAgentStatus
        });
        // Reached only after the update has finished; an exception from the service skips this
        // 200.
        return Ok();
    }
}
