/*
 * Manages the GeoPortal server settings. GET returns the stored settings and, when they have no
 * server URL yet, seeds them from environment variables first; POST upserts the posted settings.
 * After either write the proxy is reloaded, and POST then also runs the GeoServer setup, so the
 * order is store, reload, then set up.
 */
using MiviZo.Attributes.Authorization;
using MiviZo.GeoPORTAL.Services;
using MiviZo.Proxy;
using DomainServices.Contracts.Administration.GeoPortal;
using DomainServices.Contracts.Common;
using Interfaces.Administration.GeoPortal;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Admin;

[ApiController]
[Authorize]
[Route("api/admin/geoportal")]
[HasLicenseFeature("AdministrationTacticalMapArcGisAccount")]
public class GeoPortalController : ControllerBase
{
    private readonly IGeoPortalSettingService _geoPortalSettingServic;
    private readonly GeoServerSettingService _geoServerSettingService;
    private readonly IProxyReload _proxyReload;

    public GeoPortalController(IGeoPortalSettingService geoPortalSettingServic,
        GeoServerSettingService geoServerSettingService, IProxyReload proxyReload)
    {
        _geoPortalSettingServic = geoPortalSettingServic;
        _geoServerSettingService = geoServerSettingService;
        _proxyReload = proxyReload;
    }

    [HttpGet]
    public async Task<IActionResult> Get()
    {
        var resutl = await _geoPortalSettingServic.GetAsync();

        // Bootstrap from env vars if no DB settings exist yet.
        if (string.IsNullOrWhiteSpace(resutl?.ServerUrl))
        {
            var configUrl = System.Environment.GetEnvironmentVariable("GeoPORTAL__GoServerUrl");
            // If the URL variable is missing or blank, nothing is written and GET returns the null
            // or URL-less result as is, so the seeding is tried again on the next call.
            if (!string.IsNullOrWhiteSpace(configUrl))
            {
                // Trailing slashes are trimmed from the URL, so a value ending in "/geoserver/" is
                // stored ending in "/geoserver". Missing credential and default variables become
                // empty strings, and PasswordChanged is set to true together with the password.
                var bootstrap = new DomainServices.Contracts.Administration.GeoPortal.GeoPortalInputContract
                {
                    ServerUrl = configUrl.TrimEnd('/'),
                    ServerType = "2",
                    UserName = System.Environment.GetEnvironmentVariable("GeoPORTAL__UserName") ?? string.Empty,
                    Password = System.Environment.GetEnvironmentVariable("GeoPORTAL__Password") ?? string.Empty,
                    PasswordChanged = true,
                    DefaultWorkspace = System.Environment.GetEnvironmentVariable("GeoPORTAL__DefaultWorkspace") ?? string.Empty,
                    DefaultBasemap = System.Environment.GetEnvironmentVariable("GeoPORTAL__DefaultBasemap") ?? string.Empty,
                    DefaultGridset = System.Environment.GetEnvironmentVariable("GeoPORTAL__DefaultGridset") ?? string.Empty,
                };
                await _geoPortalSettingServic.Upsert(bootstrap);
                _proxyReload.Reload();
                // The settings are read again so the response carries what the service stored
                // rather than the bootstrap contract.
                resutl = await _geoPortalSettingServic.GetAsync();
            }
        }

        return Ok(resutl);
    }

    [HttpPost]
    public async Task<IActionResult> Post([FromBody] GeoPortalInputContract addOrEditContract)
    {
        var result = await _geoPortalSettingServic.Upsert(addOrEditContract);

        _proxyReload.Reload();

        await _geoServerSettingService.SetupGeoServer(true);

        return Ok(result);
    }
}
