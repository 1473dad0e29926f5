/*
 * Lists one workspace's styles under api/geoserver/styles for authenticated callers by passing the
 * route's workspace name to StyleService.GetStyles and returning its list.
 */
using MiviZo.GeoPORTAL.Contracts;
using MiviZo.GeoPORTAL.GeoServerServices;
using MiviZo.GeoPORTAL.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.GeoPORTAL.Controllers;

[ApiController]
[Authorize]
[Route("api/geoserver/styles")]
public class StyleController : ControllerBase
{
    private readonly StyleService styleService;

    public StyleController(StyleService styleService)
    => this.styleService = styleService;
    

    [HttpGet("{workspace}")]
    public async Task<IActionResult> GetStyles(string workspace)
    {
        List<GeoServerStyleContract> result = await styleService.GetStyles(workspace);
        return Ok(result);
    }

}
