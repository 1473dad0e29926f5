/*
 * Adds a filter query endpoint to the generic get controller, binding every filter property from
 * the query string.
 */
using MiviZo.RestApi.Contracts.Base;
using MiviZo.RestApi.Interfaces;
using DomainServices.Contracts.Common;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;

namespace MiviZo.RestApi.Controllers.Base;

[ApiController]
public abstract class BaseFilteredGetController<TService, TModel, TFilterModel>(TService service)
	: BaseGetController<TService, TModel>(service)
	where TService : IBaseFilterGetRestApiService<TModel, TFilterModel> where TModel : BaseRestApiContract where TFilterModel : class
{
	[SwaggerResponse(200)]
	[SwaggerResponse(401, "Unauthorized")]
	[SwaggerResponse(500, type: typeof(Common.Exceptions.ServerErrorResult))]
	[HttpGet("filter/")]
	[Authorize]
	public async Task<List<TModel>> Get([FromQuery] TFilterModel filterModel)
	{
		// The service applies the filter, and its list is returned as is, with no 404 when the
		// list is empty.
		return await service.Get(filterModel);
	}
}
