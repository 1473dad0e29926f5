/*
 * Exposes resource REST endpoints under the resource route, most of them for stream URLs attached
 * to a resource. Each stream-URL action passes straight through to the injected
 * IResourceStreamService. The plain resource update goes to the service held by
 * BaseFilteredController, which also supplies whatever filtered endpoints that base defines. Most
 * operations come in two overloads: one keyed by a Guid route segment and one keyed by an external
 * ID string, which is run through UrlParameterDecode before it reaches the service. Only the
 * single-item reads turn a null service result into a 404 here; the other actions return the
 * service result unchanged.
 */
using MiviZo.RestApi.Contracts.Resource;
using MiviZo.RestApi.FilterModels;
using MiviZo.RestApi.Interfaces;
using Common.Exceptions;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Resources;
using Microsoft.AspNetCore.Mvc;
using System.ComponentModel.DataAnnotations;
using System.Net;
using MiviZo.RestApi.Controllers.Base;
using Microsoft.AspNetCore.Authorization;
using Swashbuckle.AspNetCore.Annotations;

namespace MiviZo.RestApi.Controllers;

[ApiController]
[ApiVersion("1.0")]
[Route("api/v{version:apiVersion}/rest-api/resource")]
public class ResourceController : BaseFilteredController<IResourceRestApiService, ResourceRestApiContract, ResourceFilterModel>
{
    /// <summary>
    /// Handles every stream-URL operation. It is kept apart from the base class's service, which
    /// serves the resource itself.
    /// </summary>
    private readonly IResourceStreamService resourceStreamService;

    /// <summary>
    /// Both services come from dependency injection. The resource service goes to the base, so the
    /// inherited actions and Update below use it.
    /// </summary>
    public ResourceController(
        IResourceRestApiService resourceRestApiService,
        IResourceStreamService resourceStreamService) : base(resourceRestApiService)
    {
        this.resourceStreamService = resourceStreamService;
    }

    /// <summary>
    /// The :Guid constraint gives this route precedence over the unconstrained external-ID route
    /// below. A segment that parses as a Guid is therefore treated as a resource ID, even if it was
    /// meant as an external ID.
    /// </summary>
    [HttpGet("{resourceId:Guid}/stream-url")]
    [SwaggerResponse((int)HttpStatusCode.OK)]
    [SwaggerResponse(401, "Unauthorized", null)]
    [SwaggerResponse(404, "", type: typeof(string))]
    [SwaggerResponse(500, "", type: typeof(ServerErrorResult))]
    public Task<List<ResourceStreamUrlRestApiContract>> GetStreamUrls(Guid resourceId)
    {
        // The list comes back as the service built it. This action adds no null-to-404 mapping of
        // its own.
        return resourceStreamService.GetStreamUrls(resourceId);
    }
    
    /// <summary>
    /// Matches only when the segment is not a Guid, because the Guid-constrained route above wins
    /// on precedence.
    /// </summary>
    [HttpGet("{resourceExternalId}/stream-url")]
    [SwaggerResponse((int)HttpStatusCode.OK)]
    [SwaggerResponse(401, "Unauthorized", null)]
    [SwaggerResponse(404, "", type: typeof(string))]
    [SwaggerResponse(500, "", type: typeof(ServerErrorResult))]
    public Task<List<ResourceStreamUrlRestApiContract>> GetStreamUrls(string resourceExternalId)
    {
        // Decoding happens after routing has matched the raw segment, so the service receives the
        // decoded value rather than the form that appeared in the URL.
        resourceExternalId = UrlParameterDecode(resourceExternalId);
        return resourceStreamService.GetStreamUrls(resourceExternalId);
    }

    /// <summary>
    /// Both segments are Guid-constrained, which keeps this route distinct from the literal
    /// externalId route below.
    /// </summary>
    [HttpGet("{resourceId:Guid}/stream-url/{resourceStreamUrlId:Guid}")]
    [SwaggerResponse((int)HttpStatusCode.OK)]
    [SwaggerResponse(401, "Unauthorized", null)]
    [SwaggerResponse(404, "Not Found")]
    [SwaggerResponse(500, "", type: typeof(ServerErrorResult))]
    public async Task<ActionResult<ResourceStreamUrlRestApiContract>> GetStreamUrl(Guid resourceId, Guid resourceStreamUrlId)
    {
        var stream = await resourceStreamService.GetStreamUrl(resourceId, resourceStreamUrlId);

        // A null result becomes a bare 404 with no body. A found item converts implicitly to a 200
        // ActionResult.
        if (stream == null)
        {
            return NotFound();
        }

        return stream;
    }
    
    /// <summary>
    /// The literal externalId segment separates this route from the Guid stream-URL route above, so
    /// any string is accepted as the last segment.
    /// </summary>
    [HttpGet("{resourceId:Guid}/stream-url/externalId/{externalId}")]
    [SwaggerResponse((int)HttpStatusCode.OK)]
    [SwaggerResponse(401, "Unauthorized", null)]
    [SwaggerResponse(404, "Not Found")]
    [SwaggerResponse(500, "", type: typeof(ServerErrorResult))]
    public async Task<ActionResult<ResourceStreamUrlRestApiContract>> GetStreamUrl(Guid resourceId, [Required] string externalId)
    {
        // Decoded before lookup, like the other external-ID overloads. The null handling below
        // matches the Guid overload.
        externalId = UrlParameterDecode(externalId);
        var stream = await resourceStreamService.GetStreamUrl(resourceId, externalId);

        if (stream == null)
        {
            return NotFound();
        }

        return stream;
    }

    /// <summary>
    /// The contract is bound from the request body through ApiController inference. The result is
    /// an AddOperationResultContract rather than the plain OperationResultContract, and it is
    /// returned unchanged.
    /// </summary>
    [HttpPost("{resourceId:Guid}/stream-url")]
    [SwaggerResponse((int)HttpStatusCode.OK)]
    [SwaggerResponse(400, "", type: typeof(CX5BadRequestObjectResult))]
    [SwaggerResponse(401, "Unauthorized", null)]
    [SwaggerResponse(500, "", type: typeof(ServerErrorResult))]
    [SwaggerResponse(404, "", type: typeof(string))]
    public Task<AddOperationResultContract> AddStreamUrl(Guid resourceId, ResourceStreamUrlRestApiContract contract)
    {
        return resourceStreamService.AddStreamUrl(resourceId, contract);
    }
    
    /// <summary>
    /// The same add keyed by an external resource ID. Guid-shaped segments go to the Guid route
    /// above instead.
    /// </summary>
    [HttpPost("{externalResourceId}/stream-url")]
    [SwaggerResponse((int)HttpStatusCode.OK)]
    [SwaggerResponse(404, "", type: typeof(string))]
    [SwaggerResponse(400, "", type: typeof(CX5BadRequestObjectResult))]
    [SwaggerResponse(401, "Unauthorized", null)]
    [SwaggerResponse(500, "", type: typeof(ServerErrorResult))]
    public Task<AddOperationResultContract> AddStreamUrl(string externalResourceId, ResourceStreamUrlRestApiContract contract)
    {
        externalResourceId = UrlParameterDecode(externalResourceId);
        return resourceStreamService.AddStreamUrl(externalResourceId, contract);
    }

    /// <summary>
    /// The route has the literal segment externalId and no parameter, so the body contract is the
    /// only input. Which resource gets updated depends entirely on what the service reads from it.
    /// </summary>
    [HttpPut("externalId")]
    [SwaggerResponse((int)HttpStatusCode.OK)]
    [SwaggerResponse(404, "", type: typeof(string))]
    [SwaggerResponse(400, "", type: typeof(CX5BadRequestObjectResult))]
    [SwaggerResponse(401, "Unauthorized", null)]
    [SwaggerResponse(500, "", type: typeof(ServerErrorResult))]
    public Task<OperationResultContract> Update(ResourceRestApiContract contract)
    {
        // Uses the base controller's service, not resourceStreamService.
        return service.Update(contract);
    }

    /// <summary>
    /// The route carries no stream-URL ID, so the service decides from the contract which stream
    /// URL of the Guid-identified resource to change.
    /// </summary>
    [HttpPut("{resourceId:Guid}/stream-url")]
    [SwaggerResponse((int)HttpStatusCode.OK)]
    [SwaggerResponse(400, "", type: typeof(CX5BadRequestObjectResult))]
    [SwaggerResponse(401, "Unauthorized", null)]
    [SwaggerResponse(500, "", type: typeof(ServerErrorResult))]
    [SwaggerResponse(404, "", type: typeof(string))]
    public Task<OperationResultContract> UpdateStreamUrl(Guid resourceId, ResourceStreamUrlRestApiContract contract)
    {
        return resourceStreamService.UpdateStreamUrl(resourceId, contract);
    }
    
    [HttpPut("{externalResourceId}/stream-url")]
    [SwaggerResponse((int)HttpStatusCode.OK)]
    [SwaggerResponse(404, "", type: typeof(string))]
    [SwaggerResponse(400, "", type: typeof(CX5BadRequestObjectResult))]
    [SwaggerResponse(401, "Unauthorized", null)]
    [SwaggerResponse(500, "", type: typeof(ServerErrorResult))]
    public Task<OperationResultContract> UpdateStreamUrl(string externalResourceId, ResourceStreamUrlRestApiContract contract)
    {
        externalResourceId = UrlParameterDecode(externalResourceId);
        return resourceStreamService.UpdateStreamUrl(externalResourceId, contract);
    }

    /// <summary>
    /// Both IDs are Guid-constrained, so this route outranks the external-ID delete below whenever
    /// the last segment parses as a Guid.
    /// </summary>
    [HttpDelete("{resourceId:Guid}/stream-url/{resourceStreamUrlId:Guid}")]
    [SwaggerResponse((int)HttpStatusCode.OK)]
    [SwaggerResponse(400, "", type: typeof(CX5BadRequestObjectResult))]
    [SwaggerResponse(401, "Unauthorized", null)]
    [SwaggerResponse(500, "", type: typeof(ServerErrorResult))]
    [SwaggerResponse(404, "", type: typeof(string))]
    public Task<OperationResultContract> DeleteStreamUrl(Guid resourceId, Guid resourceStreamUrlId)
    {
        return resourceStreamService.DeleteStreamUrl(resourceId, resourceStreamUrlId);
    }
    
    /// <summary>
    /// Only the stream URL is identified by external ID here; the resource is still addressed by
    /// Guid.
    /// </summary>
    [HttpDelete("{resourceId:Guid}/stream-url/{externalId}")]
    [SwaggerResponse((int)HttpStatusCode.OK)]
    [SwaggerResponse(400, "", type: typeof(CX5BadRequestObjectResult))]
    [SwaggerResponse(401, "Unauthorized", null)]
    [SwaggerResponse(500, "", type: typeof(ServerErrorResult))]
    [SwaggerResponse(404, "", type: typeof(string))]
    public Task<OperationResultContract> DeleteStreamUrl(Guid resourceId, [Required] string externalId)
    {
        // Decoded before the service call, like the other string-keyed actions.
        externalId = UrlParameterDecode(externalId);
        return resourceStreamService.DeleteStreamUrl(resourceId, externalId);
    }
}
