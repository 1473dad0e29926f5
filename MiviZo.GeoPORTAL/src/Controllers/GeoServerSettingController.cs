/*
 * Serves GeoPortal configuration under api/geoserver/setting. Stored settings are read through
 * IGeoPortalSettingService, while connection tests, checks for style files and OSM data, and
 * basemap setup go through GeoServerSettingService. The test and check endpoints return plain
 * booleans. The setup endpoint returns an empty 200 only after SetupAllBasemaps finishes.
 */
using MiviZo.GeoPORTAL.Services;
using DomainServices.Contracts.Administration.GeoPortal;
using Interfaces.Administration.GeoPortal;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.GeoPORTAL.Controllers;
[ApiController]
[Authorize]
[Route("api/geoserver/setting")]
public class GeoServerSettingController : ControllerBase
{
    private readonly GeoServerSettingService geoSettingServerService;
    private readonly IGeoPortalSettingService geoPortalSettingService;

    public GeoServerSettingController(
        GeoServerSettingService geoSettingServerService,
        IGeoPortalSettingService geoPortalSettingService
        )
    {
        this.geoSettingServerService = geoSettingServerService;
        this.geoPortalSettingService = geoPortalSettingService;
    }

    [HttpGet]
    public async Task<IActionResult> GetSettings()
    {
        //\\ Get the settings and return them
        GeoPortalFormContract sql = await geoPortalSettingService.GetAsync();
        return Ok(sql);
    }

    /// <summary>
    /// The submitted settings are only tested here, not saved; the response body is the bool from
    /// CheckConnection.
    /// </summary>
    [HttpPost("test-connection")]
    public async Task<IActionResult> TestConnection(GeoPortalInputContract contract)
    {
        bool sql = await geoSettingServerService.CheckConnection(contract);
        return Ok(sql);
    }

    /// <summary>
    /// Both existence checks call synchronous service methods inside async actions and wrap the
    /// resulting bool in a 200 response.
    /// </summary>
    [HttpGet("styles/exists")]
    public async Task<IActionResult> CheckStyleFiles()
    {
        bool result = geoSettingServerService.CheckStyleFiles();
        return Ok(result);
    }

    [HttpGet("osmdata/exists")]
    public async Task<IActionResult> CheckOSMData()
    {
        bool result = geoSettingServerService.CheckOSMData();
        return Ok(result);
    }

    /// <summary>
    /// The request stays open for the whole basemap setup, and a failure surfaces as an exception
    /// rather than as a false result.
    /// </summary>
    [HttpPost("setup-basemaps")]
    public async Task<IActionResult> SetupBasemaps()
    {
        await geoSettingServerService.SetupAllBasemaps();
        return Ok();
    }
}
