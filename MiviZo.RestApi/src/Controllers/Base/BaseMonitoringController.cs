/*
 * Generic base for controllers that read and write monitoring records (TModel) through a service
 * (TService). Each record is addressed by one of three keys: a monitoring id, a resource external
 * id or a resource Guid. String keys from the route are URL-decoded before the matching service
 * call. Guid keys go straight through, because binding has already parsed them. Reads by key
 * return 404 when the service yields null. The filtered list read and every add or update return
 * the service result unchanged, so the outcome of a write is carried in the
 * OperationResultContract rather than in the HTTP status.
 */
using MiviZo.RestApi.Contracts.Base;
using MiviZo.RestApi.Interfaces;
using Common.Exceptions;
using DomainServices.Contracts.Common;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;

namespace MiviZo.RestApi.Controllers.Base;

[ApiController]
public class BaseMonitoringController<TService, TModel, TFilterModel>
    : BaseRestApiController where TService : IBaseMonitoringRestApiService<TModel, TFilterModel> where TModel :
    BaseMonitoringRestApiContract where TFilterModel : class
{
    /// <summary>
    /// This is the controller's only state, and every action delegates to it.
    /// </summary>
    protected readonly TService service;

    public BaseMonitoringController(TService service)
    {
        this.service = service;
    }

    [Authorize]
    [HttpGet("monitoringId/{monitoringId}")]
    [SwaggerResponse(200)]
    [SwaggerResponse(401, Description = "Unauthorized")]
    [SwaggerResponse(404, Description = "Not Found")]
    [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
    public async Task<ActionResult<TModel>> GetByMonitoringId(string monitoringId)
    {
        // The id is unescaped first, e.g. "abc%2F1" reaches the service as "abc/1".
        monitoringId = UrlParameterDecode(monitoringId);
        TModel model = await service.GetByMonitoringId(monitoringId);
        if (model != null)
            return model;
        return NotFound();
    }
    
    
    [Authorize]
    [HttpGet("resourceExternalId/{resourceExternalId}")]
    [SwaggerResponse(200)]
    [SwaggerResponse(401, Description = "Unauthorized")]
    [SwaggerResponse(404, Description = "Not Found")]
    [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
    public async Task<ActionResult<TModel>> GetByExternalId(string resourceExternalId)
    {
        resourceExternalId = UrlParameterDecode(resourceExternalId);
        TModel model = await service.GetByResourceExternalId(resourceExternalId);
        if (model != null)
            return model;
        return NotFound();
    }
    
    
    [Authorize]
    [HttpGet("resourceId/{resourceId}")]
    [SwaggerResponse(200)]
    [SwaggerResponse(401, Description = "Unauthorized")]
    [SwaggerResponse(404, Description = "Not Found")]
    [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
    public async Task<ActionResult<TModel>> GetByResourceId(Guid resourceId)
    {
        TModel model = await service.GetByResourceId(resourceId);
        if (model != null)
            return model;
        return NotFound();
    }
    
    
    [Authorize]
    [HttpGet]
    [SwaggerResponse(200)]
    [SwaggerResponse(401, Description = "Unauthorized")]
    [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
    public async Task<List<TModel>> Get([FromQuery]TFilterModel filterModel)
    {
        return await service.Get(filterModel);
    }

    [Authorize]
    [HttpPost("monitoringId/{monitoringId}")]
    [SwaggerResponse(200)]
    [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
    [SwaggerResponse(401, Description = "Unauthorized")]
    [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
    public async Task<OperationResultContract> AddByMonitoringId(TModel model, string monitoringId)
    {
        monitoringId = UrlParameterDecode(monitoringId);
        return await service.AddByMonitoringId(model, monitoringId);
    }
    
    [Authorize]
    [HttpPost("resourceExternalId/{resourceExternalId}")]
    [SwaggerResponse(200)]
    [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
    [SwaggerResponse(401, Description = "Unauthorized")]
    [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
    public async Task<OperationResultContract> AddByExternalId(TModel model, string resourceExternalId)
    {
        resourceExternalId = UrlParameterDecode(resourceExternalId);
        return await service.AddByResourceExternalId(model, resourceExternalId);
    }
    
    [Authorize]
    [HttpPost("resourceId/{resourceId}")]
    [SwaggerResponse(200)]
    [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
    [SwaggerResponse(401, Description = "Unauthorized")]
    [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
    public async Task<OperationResultContract> AddByResourceId(TModel model, Guid resourceId)
    {
        return await service.AddByResourceId(model, resourceId);
    }
    
    [Authorize]
    [HttpPut("monitoringId/{monitoringId}")]
    [SwaggerResponse(200)]
    [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
    [SwaggerResponse(401, Description = "Unauthorized")]
    [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
    public async Task<OperationResultContract> UpdateByMonitoringId(TModel model, string monitoringId)
    {
        // As with the adds, the update result is returned as is, so whether the record existed is
        // reported only through the service's result.
        monitoringId = UrlParameterDecode(monitoringId);
        return await service.UpdateByMonitoringId(model, monitoringId);
    }
    [Authorize]
    [HttpPut("resourceExternalId/{resourceExternalId}")]
    [SwaggerResponse(200)]
    [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
    [SwaggerResponse(401, Description = "Unauthorized")]
    [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
    public async Task<OperationResultContract> UpdateByExternalId(TModel model, string resourceExternalId)
    {
        resourceExternalId = UrlParameterDecode(resourceExternalId);
        return await service.UpdateByResourceExternalId(model, resourceExternalId);
    }
    
    
    [Authorize]
    [HttpPut("resourceId/{resourceId}")]
    [SwaggerResponse(200)]
    [SwaggerResponse(400, Type = typeof(CX5BadRequestObjectResult))]
    [SwaggerResponse(401, Description = "Unauthorized")]
    [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
    public async Task<OperationResultContract> UpdateByResourceId(TModel model, Guid resourceId)
    {
        return await service.UpdateByResourceId(model, resourceId);
    }
}
