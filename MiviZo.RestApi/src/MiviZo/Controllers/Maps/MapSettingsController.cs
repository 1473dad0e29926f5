/*
 * Exposes a single authorized GET endpoint that returns the hydrant layer settings exactly as the
 * injected map facade builds them.
 */
using MiviZo.RestApi.Controllers.Base;
using DomainServices.Contracts.Maps;
using DomainServices.Interfaces.Maps;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Maps;

[ApiVersion("1.0")]
[Authorize]
[ApiController]
[Route("api/v{version:apiVersion}/rest-api/map/settings")]

public class MapSettingsController(IMapFacade map) : BaseRestApiController
{
    /// <summary>
    /// The method name differs from the route, but routing uses the attribute path, so clients call
    /// it as "hydrant".
    /// </summary>
    [HttpGet("hydrant")]
    public async Task<HydrantsLayerContract> GetDjiLayerSettings()
    {
        var result = await map.GetHydrantsLayerContractAsync();
        return result;
    }
}
