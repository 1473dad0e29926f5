/*
 * Video stream URL endpoints that inherit the generic external-id CRUD. On top of that they add
 * deletion by internal id or external id, clearing by prefix, and clearing everything. Each delete
 * and clear action returns the service's operation result directly.
 */
using MiviZo.RestApi.Contracts.Dictionary;
using MiviZo.RestApi.Controllers.Base;
using MiviZo.RestApi.Interfaces;
using Common.Exceptions;
using Microsoft.AspNetCore.Mvc;
using DomainServices.Contracts.Common;
using Swashbuckle.AspNetCore.Annotations;

namespace MiviZo.RestApi.Controllers;

[ApiController]
[ApiVersion("1.0")]
[Route("api/v{version:apiVersion}/rest-api/video-stream")]
public class VideoStreamUrlController(IVideoStreamUrlRestApiService videoStreamUrlService)
	: BaseController<IVideoStreamUrlRestApiService, VideoStreamUrlRestApiContract>(videoStreamUrlService)
{
	[SwaggerResponse(200)]
	[SwaggerResponse(400, type: typeof(CX5BadRequestObjectResult))]
	[SwaggerResponse(401, "Unauthorized")]
	[SwaggerResponse(500, type: typeof(ServerErrorResult))]
	[SwaggerResponse(404, type: typeof(string))]
	[HttpDelete("{id:Guid}")]
	public async Task<OperationResultContract> DeleteStreamUrl(Guid id)
	{
		// Not-found and failure cases come back inside the service result rather than as separate
		// status codes.
		return await service.DeleteById(id);
	}

	[SwaggerResponse(200)]
	[SwaggerResponse(400, type: typeof(CX5BadRequestObjectResult))]
	[SwaggerResponse(401, "Unauthorized")]
	[SwaggerResponse(500, type: typeof(ServerErrorResult))]
	[SwaggerResponse(404, type: typeof(string))]
	[HttpDelete("externalId/{externalId}")]
	public async Task<OperationResultContract> DeleteStreamUrl(string externalId)
	{
		// Decoded first so the external id matches the stored value.
		externalId = UrlParameterDecode(externalId);
		return await service.DeleteByExternalId(externalId);
	}

	[HttpPost("clear/{prefix}")]
	public async Task<OperationResultContract> ClearStreamList(string prefix)
	{
		// The route prefix goes to the service unchanged, with no URL decoding, unlike the
		// externalId routes.
		return await service.ClearStreamList(prefix);
	}
	
	[HttpDelete("clear-all")]
	public async Task<OperationResultContract> ClearAll(string prefix)
	{
		// Calls ClearAllUrls with no arguments.
		return await service.ClearAllUrls();
	}
}
