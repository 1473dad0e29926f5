/*
 * Generic base for resource controllers that exposes GPS and FMS update endpoints. Each endpoint
 * forwards the request body to the injected service and wraps the result in a 200 response.
 * Subclasses supply the class-level route and the concrete service type.
 */
using MiviZo.AgentsApi.Contracts.Resources;
using MiviZo.AgentsApi.Interfaces;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.AgentsApi.Controllers;

[ApiController]
public abstract class BaseResourceController<TService> : Controller where TService : IBaseResourceService
{
    /// <summary>
    /// Protected so that subclasses can call their own service-specific methods, as the Ignis ACP
    /// resource controller does.
    /// </summary>
    protected readonly TService service;
    public BaseResourceController(
        TService service)
    {
        this.service = service;
    }

    [HttpPost]
    [Route("resource-gps")]
    [Authorize]
    public virtual async Task<IActionResult> UpdateResourceGPS([FromBody] BaseUpdateResourceGPSContract updateResourceGPSContract)
    {
        return Ok(await service.UpdateResourceGPS(updateResourceGPSContract));
    }

    [HttpPost]
    [Route("resource-fms")]
    [Authorize]
    public virtual async Task<IActionResult> UpdateResourceFMS([FromBody] BaseUpdateResourceFMSContract updateResourceFMSContract)
    {
        return Ok(await service.UpdateResourceFMS(updateResourceFMSContract));
    }
}
