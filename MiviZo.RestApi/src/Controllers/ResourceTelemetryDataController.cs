/*
 * Reads and writes telemetry data keyed by a telemetry ID, plus an add-or-update endpoint for
 * Aware contracts. It derives from the non-generic BaseRestApiController and keeps its own service
 * field, so every endpoint here is declared in this class and each requires authorization. String
 * telemetry IDs are passed through UrlParameterDecode before they reach the service.
 */
using MiviZo.RestApi.Contracts.Resource;
using MiviZo.RestApi.Controllers.Base;
using MiviZo.RestApi.Interfaces;
using Common.Exceptions;
using DomainServices.Contracts.Common;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;
using System.Net;

namespace MiviZo.RestApi.Controllers;

[ApiController]
[ApiVersion("1.0")]
[Route("api/v{version:apiVersion}/rest-api/resource-telemetry-data")]
public class ResourceTelemetryDataController : BaseRestApiController
{
    /// <summary>
    /// Protected so derived controllers can reach it; assigned once in the constructor.
    /// </summary>
    protected readonly IResourceTelemetryDataRestApiService service;

    public ResourceTelemetryDataController(IResourceTelemetryDataRestApiService service)
    {
        this.service = service;
    }

    [Authorize]
    [HttpGet]
    [SwaggerResponse((int)HttpStatusCode.OK)]
    [SwaggerResponse(401, "Unauthorized", null)]
    [SwaggerResponse(500, "", type: typeof(ServerErrorResult))]
    public async Task<List<ResourceTelemetryDataRestApiContract>> Get()
    {
        // Returns the service's list as is, with no paging or filtering applied in this action.
        return await service.Get();
    }
    
    [Authorize]
    [HttpGet("{telemetryId}")]
    [SwaggerResponse((int)HttpStatusCode.OK)]
    [SwaggerResponse(401, "Unauthorized", null)]
    [SwaggerResponse(404, "Not Found", null)]
    [SwaggerResponse(500, "", type: typeof(ServerErrorResult))]
    public async Task<ActionResult<ResourceTelemetryDataRestApiContract>> Get(string telemetryId)
    {
        telemetryId=UrlParameterDecode(telemetryId);
        var model = await service.Get(telemetryId);
        // A null result from the service becomes a bare 404; otherwise the model is returned as a
        // 200.
        if (model != null)
        {
            return model;
        }
        return NotFound();
    }
    
    [Authorize]
    [HttpPost("{telemetryId}")]
    [SwaggerResponse((int)HttpStatusCode.OK)]
    [SwaggerResponse(400, "", type: typeof(CX5BadRequestObjectResult))]
    [SwaggerResponse(401, "Unauthorized", null)]
    [SwaggerResponse(500, "", type: typeof(ServerErrorResult))]
    public async Task<OperationResultContract> Add(string telemetryId, ResourceTelemetryDataRestApiContract model)
    {
        telemetryId=UrlParameterDecode(telemetryId);
        // This POST and the PUT below both call AddOrUpdateByTelemetryId, so the two verbs behave
        // the same here. The choice between adding and updating is left to the service.
        return await service.AddOrUpdateByTelemetryId(telemetryId, model);
    }

    [Authorize]
    [HttpPut("{telemetryId}")]
    [SwaggerResponse((int)HttpStatusCode.OK)]
    [SwaggerResponse(400, "", type: typeof(CX5BadRequestObjectResult))]
    [SwaggerResponse(401, "Unauthorized", null)]
    [SwaggerResponse(500, "", type: typeof(ServerErrorResult))]
    public async Task<OperationResultContract> Update (string telemetryId, ResourceTelemetryDataRestApiContract model)
    {
        telemetryId = UrlParameterDecode(telemetryId);
        return await service.AddOrUpdateByTelemetryId(telemetryId, model);
    }
    
    /// <summary>
    /// There is no telemetry ID in the route, and the Aware contract comes from the body. The
    /// response is declared as JSON, and no Swagger response attributes are listed for this action.
    /// </summary>
    [Authorize]
    [HttpPost, ProducesAttribute("application/json")]
    [Route("aware/add-or-update")]
    public async Task<OperationResultContract> AddOrUpdateAware(AwareRestApiContract awareContract)
    {
        return await service.AddOrUpdateAware(awareContract);
    }
}
