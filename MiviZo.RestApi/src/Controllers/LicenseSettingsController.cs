/*
 * Returns the agent license information from the license service at a single authorized GET
 * endpoint. The controller keeps only that service and adds no processing of its own beyond
 * mapping a missing result to 404.
 */
using MiviZo.RestApi.Contracts.License;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Authorization;
using MiviZo.RestApi.Controllers.Base;
using MiviZo.RestApi.Interfaces;
using Common;
using Swashbuckle.AspNetCore.Annotations;


namespace MiviZo.RestApi.Controllers;

[ApiController]
[ApiVersion("1.0")]
[Route("api/v{version:apiVersion}/rest-api/license-settings")]
public class LicenseSettingsController : BaseRestApiController
{
    private readonly ILicenseRestApiService licenseService;

    public LicenseSettingsController(ILicenseRestApiService licenseService)
    {
        this.licenseService = licenseService;
    }

    /// <summary>
    /// When the service returns null the response is 404 Not Found; any other license object is
    /// returned as the 200 body.
    /// </summary>
    [HttpGet]
    [Authorize]
    [SwaggerResponse(200)]
    [SwaggerResponse(401, Description = "Unauthorized")]
    [SwaggerResponse(404, Description = "Not Found")]
    [SwaggerResponse(500, Type = typeof(Common.Exceptions.ServerErrorResult))]
    public async Task<ActionResult<BranemexAgentLicenseInformationRestApiContract>> Get()
    {
        var license = await licenseService.GetBranemexAgentLicenseInformation();
        if (license is not null)
        {
            return license;
        }
        return NotFound();
    }
}
