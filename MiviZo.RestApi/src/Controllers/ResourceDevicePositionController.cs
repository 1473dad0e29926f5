/*
 * Accepts and returns GPS positions reported by devices, addressed by a telemetry ID in the route
 * rather than by a resource ID. Each action declared here requires authorization and decodes the
 * telemetry ID with UrlParameterDecode. It then forwards the decoded ID, and the body contract
 * where there is one, to the service handed to BaseMonitoringController. Any further endpoints
 * come from that base class.
 */
using MiviZo.RestApi.Contracts.Resource;
using MiviZo.RestApi.FilterModels;
using MiviZo.RestApi.Interfaces;
using Common.Exceptions;
using DomainServices.Contracts.Common;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System.Net;
using MiviZo.RestApi.Controllers.Base;
using Swashbuckle.AspNetCore.Annotations;

namespace MiviZo.RestApi.Controllers;

/// <summary>
/// Rest APİ erişimi için oluşturulmuş kaynağı ait GPS konum verilen controller sınıfıdır.
/// </summary>
[ApiController]
[ApiVersion("1.0")]
[Route("api/v{version:apiVersion}/rest-api/resource-position")]
public class ResourceDevicePositionController : BaseMonitoringController<IResourceDevicePositionRestApiService, ResourceDevicePositionRestApiContract, ResourceDevicePositionFilterModel>
{
    /// <summary>
    /// RestAPI controller'ların formatında (ResourceDevicePositionRestApiContract) verileri bulunan ResourceDevicePosition Controller sınıfı oluşturucu methodudur.
    /// </summary>
    public ResourceDevicePositionController(IResourceDevicePositionRestApiService service) : base(service)
    {
    }

    /// <summary>
    /// Belirtilen cihaz telemetriId'ye sahip cihaz tarafından gönderilen gps konum bilgisini ekleme servisidir.
    /// </summary>
    [Authorize]
    [HttpPost("telemetryId/{telemetryId}")]
    [SwaggerResponse((int)HttpStatusCode.OK)]
    [SwaggerResponse(400, "", type: typeof(CX5BadRequestObjectResult))]
    [SwaggerResponse(401, "Unauthorized", null)]
    [SwaggerResponse(500, "", type: typeof(ServerErrorResult))]
    public async Task<OperationResultContract> AddByTelemetryId(ResourceDevicePositionRestApiContract model, string telemetryId)
    {
        // The model is bound from the body and telemetryId from the route. Decoding before the
        // call means the service only ever sees the decoded telemetry ID.
        telemetryId=UrlParameterDecode(telemetryId);
        return await service.AddByResourceTelemetryId(model, telemetryId);
    }

    /// <summary>
    /// Belirtilen cihaz telemetriId'ye sahip cihaz tarafından son gönderilmiş gps konumu bilgisi güncelleme servisidir.
    /// </summary>
    [Authorize]
    [HttpPut("telemetryId/{telemetryId}")]
    [SwaggerResponse((int)HttpStatusCode.OK)]
    [SwaggerResponse(400, "", type: typeof(CX5BadRequestObjectResult))]
    [SwaggerResponse(401, "Unauthorized", null)]
    [SwaggerResponse(500, "", type: typeof(ServerErrorResult))]
    public async Task<OperationResultContract> UpdateByTelemetryId(ResourceDevicePositionRestApiContract model, string telemetryId)
    {
        // Same decode-then-forward order as the add action; the result contract is returned as the
        // service produced it.
        telemetryId = UrlParameterDecode(telemetryId);
        return await service.UpdateByResourceTelemetryId(model, telemetryId);
    }

    /// <summary>
    /// Belürtilen cihaz telemetriId'ye sahip cihaz tarafından son gönderilmiş gps konum bilgisini getirme servisidir.
    /// </summary>
    [Authorize]
    [HttpGet("telemetryId/{telemetryId}")]
    [SwaggerResponse((int)HttpStatusCode.OK)]
    [SwaggerResponse(400, "", type: typeof(CX5BadRequestObjectResult))]
    [SwaggerResponse(401, "Unauthorized", null)]
    [SwaggerResponse(404, "Not Found")]
    [SwaggerResponse(500, "", type: typeof(ServerErrorResult))]
    public async Task<ActionResult<ResourceDevicePositionRestApiContract>> GetByTelemetryId(string telemetryId)
    {
        telemetryId=UrlParameterDecode(telemetryId);
        var model = await service.GetByResourceTelemetryId(telemetryId);
        // A non-null model is returned as a 200. Null means the service found nothing for that
        // telemetry ID and yields a bare 404.
        if (model != null)
        {
            return model;
        }
        return NotFound();
    }

    /// <summary>
    /// Its own literal AddOrUpdateResource segment keeps this POST from colliding with the plain
    /// POST on telemetryId/{telemetryId}. The choice between adding and updating is left to the
    /// service.
    /// </summary>
    [Authorize]
    [HttpPost("telemetryId/AddOrUpdateResource/{telemetryId}")]
    [SwaggerResponse((int)HttpStatusCode.OK)]
    [SwaggerResponse(400, "", type: typeof(CX5BadRequestObjectResult))]
    [SwaggerResponse(401, "Unauthorized", null)]
    [SwaggerResponse(500, "", type: typeof(ServerErrorResult))]
    public async Task<OperationResultContract> AddOrUpdateResourceByTelemetryId(ResourceDevicePositionRestApiContract model, string telemetryId)
    {
        // Decoded like the other telemetry actions before the service call.
        telemetryId = UrlParameterDecode(telemetryId);
        return await service.AddOrUpdateResourceByTelemetryId(model, telemetryId);
    }

}
