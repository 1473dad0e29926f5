/*
 * Adds a PUT-by-id update to the filtered get and post endpoints, and passes the id and model
 * straight to the service.
 */
using MiviZo.RestApi.Contracts.Base;
using MiviZo.RestApi.Interfaces;
using DomainServices.Contracts.Common;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;

namespace MiviZo.RestApi.Controllers.Base;

[Route("api/[controller]")]
[ApiController]
public class BaseFilteredController<TService, TModel, TFilterModel>(TService service):
	BaseFilteredGetPostController<TService, TModel, TFilterModel>(service)
		where TService : IBaseRestFilterApiService<TModel, TFilterModel> where TModel : BaseRestApiContract where TFilterModel : class
{
	[SwaggerResponse(200)]
	[SwaggerResponse(400, type: typeof(Common.Exceptions.CX5BadRequestObjectResult))]
	[SwaggerResponse(401, "Unauthorized")]
	[SwaggerResponse(500, type: typeof(Common.Exceptions.ServerErrorResult))]
	[Route("{id}")]
	[HttpPut]
	[Authorize]
	public async Task<OperationResultContract> Update(Guid id, TModel model)
	{
		// The controller makes no existence check here, so missing-id handling is left to the
		// service's returned result.
		return await service.Update(id, model);
	}
}
