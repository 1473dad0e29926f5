/*
 * Receives SSR search results and hands them to IResourceSSRRestApiService to be saved. It has no
 * generic base service and declares only this one authorized POST action.
 */
using MiviZo.RestApi.Contracts.ResourceSSR;
using MiviZo.RestApi.Controllers.Base;
using MiviZo.RestApi.Interfaces;
using Common.Exceptions;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;
using System.Net;

namespace MiviZo.RestApi.Controllers;

[ApiVersion("1.0")]
[Route("api/v{version:apiVersion}/rest-api/ssr")]
[ApiController]
public class ResourceSSRController : BaseRestApiController
{
    /// <summary>
    /// The only dependency, set once through constructor injection.
    /// </summary>
    private readonly IResourceSSRRestApiService resourceSSRRestApiService;

    public ResourceSSRController(IResourceSSRRestApiService resourceSSRRestApiService)
    {
        this.resourceSSRRestApiService = resourceSSRRestApiService;
    }

    /// <summary>
    /// SSR ile yapılan aramaları CommandCenter 'a kaydedebilmek. Gelen request CommandCenter 'a detection olarak kaydedilir.
    /// </summary>
    [Authorize]
    [HttpPost]
    [Route("detection")]
    [SwaggerResponse((int)HttpStatusCode.OK)]
    [SwaggerResponse(401, "Unauthorized", null)]
    [SwaggerResponse(500, "", type: typeof(ServerErrorResult))]
    public async Task Detection(ResourceSSRSearchResponseRestApiContract contract)
    {
        // The action returns no value, so a completed save gives an empty 200. Any exception
        // thrown by the service is not caught here.
        await resourceSSRRestApiService.SaveSearchResult(contract);
    }

}
