/*
 * Exposes GeoServer user and role administration under api/geoserver/admin to authenticated
 * callers. Each action passes the request straight to GeoServerSecurityService and returns its
 * result in a 200 response. None of the actions validates input or maps errors, so any exception
 * from the service propagates to the ASP.NET Core pipeline.
 */
using MiviZo.GeoPORTAL.Contracts;
using MiviZo.GeoPORTAL.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MiviZo.GeoPORTAL.Controllers;

[ApiController]
[Authorize]
[Route("api/geoserver/admin")]
public class GeoServerAdminController : ControllerBase
{
    private readonly GeoServerSecurityService geoServerSecurityService;
    private readonly GeoServerService geoServerService;

    public GeoServerAdminController(
        GeoServerSecurityService geoServerSecurityService,
        GeoServerService geoServerService)
    {
        this.geoServerSecurityService = geoServerSecurityService;
        this.geoServerService = geoServerService;
    }

    [HttpGet("users")]
    public async Task<IActionResult> Getusers()
    {
        List<GeoServerUserContract> result = await geoServerSecurityService.GetUsers();
        return Ok(result);
    }

    /// <summary>
    /// The user contract is read from the JSON body, as ApiController infers for complex
    /// parameters, and the service's return value is sent back unchanged.
    /// </summary>
    [HttpPost("users")]
    public async Task<IActionResult> AddUser(GeoServerUserContract userContract)
    {
        var result = await geoServerSecurityService.AddUser(userContract);
        return Ok(result);
    }

    [HttpGet("roles")]
    public async Task<IActionResult> Getroles()
    {
        List<GeoServerRoleContract> result = await geoServerSecurityService.Getroles();
        return Ok(result);
    }
}
