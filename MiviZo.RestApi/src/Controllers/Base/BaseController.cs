/*
 * Generic create, read and update endpoints keyed by a caller-supplied external identifier, added
 * on top of the inherited get endpoints. Each externalId action first decodes the route value with
 * UrlParameterDecode and then looks the record up through service.GetByExternalId. Based on that
 * lookup it returns the record, updates the record by its internal Id, adds a new one, or returns
 * 404. The POST without a route id checks that any non-empty ExternalId is unique before it adds.
 */
using MiviZo.RestApi.Contracts.Base;
using MiviZo.RestApi.Interfaces;
using DomainServices.Contracts.Common;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;

namespace MiviZo.RestApi.Controllers.Base;

[ApiController]
public abstract class BaseController<TService, TModel>(TService service) : BaseGetController<TService, TModel>(service)
	where TService : IBaseRestApiService<TModel> where TModel : BaseRestApiContract
{
	/// <summary>
	/// Set from the primary-constructor parameter, which is also passed to the base class, so both
	/// refer to the same service instance.
	/// </summary>
	protected readonly TService service = service;

	[SwaggerResponse(200)]
	[SwaggerResponse(401, "Unauthorized")]
	[SwaggerResponse(404, "Not Found")]
	[SwaggerResponse(500, type: typeof(Common.Exceptions.ServerErrorResult))]
	[HttpGet("externalId/{externalId}")]
	[Authorize]
	public async Task<ActionResult<TModel>> Get(string externalId)
	{
		// Decoding has to happen before the lookup, or an encoded route value would not match the
		// stored external id.
		externalId = UrlParameterDecode(externalId);
		var model = await service.GetByExternalId(externalId);
		
		if (model is not null)
			return model;

		return NotFound();
	}
	
	[SwaggerResponse(200)]
	[SwaggerResponse(401, "Unauthorized")]
	[SwaggerResponse(404, "Not Found")]
	[SwaggerResponse(500, type: typeof(Common.Exceptions.ServerErrorResult))]
	[HttpPost("externalId/{externalId}")]
	[Authorize]
	public async Task<ActionResult<OperationResultContract>> AddOrUpdate(string externalId, [FromBody] TModel model)
	{
		externalId = UrlParameterDecode(externalId);
		var oldEntity = await service.GetByExternalId(externalId);
		
		if (oldEntity is not null)
		{
			// When the record exists, the update is applied by its internal Id, and the route
			// externalId is not copied into the model on this path.
			return await service.Update(oldEntity.Id, model);
		}

		// Only new records take the route externalId, so a later GET on the same route finds the
		// record that was just added.
		model.ExternalId = externalId;

		return await service.Add(model);
	}
	
	[SwaggerResponse(200)]
	[SwaggerResponse(401, "Unauthorized")]
	[SwaggerResponse(404, "Not Found")]
	[SwaggerResponse(500, type: typeof(Common.Exceptions.ServerErrorResult))]
	[HttpPut("externalId/{externalId}")]
	[Authorize]
	public async Task<ActionResult<OperationResultContract>> Update(string externalId, [FromBody] TModel model)
	{
		externalId = UrlParameterDecode(externalId);
		var oldEntity = await service.GetByExternalId(externalId);
		
		if (oldEntity is null)
		{
			return NotFound();
		}

		return await service.Update(oldEntity.Id, model);
	}
	
	[SwaggerResponse(200)]
	[SwaggerResponse(400, type: typeof(Common.Exceptions.CX5BadRequestObjectResult))]
	[SwaggerResponse(401, "Unauthorized")]
	[SwaggerResponse(500, type: typeof(Common.Exceptions.ServerErrorResult))]
	[HttpPost]
	[Authorize]
	public async Task<AddOperationResultContract> Add(TModel model)
	{
		// A null or empty ExternalId counts as unique without a service call, so such models are
		// always added.
		bool isUnique = string.IsNullOrEmpty(model.ExternalId);

		if (!isUnique)
		{
			isUnique = await service.IsExternalIdUnique(model.ExternalId);
		}

		if (isUnique)
		{
			return await service.Add(model);
		}
		else
		{
			// A duplicate is reported in the result body as Guid.Empty and false, not as an HTTP
			// error status.
			return new AddOperationResultContract(Guid.Empty, false, "ExternalID must be unique.");
		}
	}
	
	
	[SwaggerResponse(200)]
	[SwaggerResponse(400, type: typeof(Common.Exceptions.CX5BadRequestObjectResult))]
	[SwaggerResponse(401, "Unauthorized")]
	[SwaggerResponse(500, type: typeof(Common.Exceptions.ServerErrorResult))]
	[Route("{id}")]
	[HttpPut]
	[Authorize]
	public async Task<OperationResultContract> Update(Guid id, TModel model)
	{
		// The controller does no existence check; the service alone decides the outcome for an
		// unknown id.
		return await service.Update(id, model);
	}
}
