/*
 * Damage endpoints that always work inside one organogram area of a mission. Each action
 * URL-decodes its external-id arguments and resolves the mission id through the inherited
 * GetMissionId. It then resolves the area with GetOrganogramAreaId and answers 404 when no area is
 * found. Add and Update also require CanEditMission for the resolved mission. The mission has to
 * be resolved first, because the area lookup by external id filters on it.
 */
using MiviZo.RestApi.Contracts.OrganogramArea;
using MiviZo.RestApi.Interfaces;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Missions;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;

namespace MiviZo.RestApi.Controllers.Base;

[ApiController]
public abstract class BaseDamageController(
	IDamageRestApiService service,
	IRepository<DomainModel.Entitites.OrganogramArea> organogramAreaRepository,
	IRepository<DomainModel.Entitites.Mission> missionRepository,
	IRepository<DomainModel.Entitites.ElsMissionTakeOverHistory> elsMissionTakeOverHistoryRepository,
	IMissionService missionService
	) : BaseGetMissionIdController(missionRepository, elsMissionTakeOverHistoryRepository, missionService)
{
	
	[SwaggerResponse(200)]
	[SwaggerResponse(401, "Unauthorized")]
	[SwaggerResponse(404, type: typeof(string))]
	[SwaggerResponse(500, type: typeof(Common.Exceptions.ServerErrorResult))]
	[HttpGet("{id:Guid}")]
	[Authorize]
	public async Task<ActionResult<DamageRestApiContract>> Get(
		Guid id,
		Guid? missionId = null,
		string? missionExternalId = null,
		Guid? organogramAreaId = null,
		string? organogramAreaExternalId = null
		)
	{
		missionExternalId = UrlParameterDecode(missionExternalId);
		// Must run before GetOrganogramAreaId, which compares the area's MissionId with this
		// value.
		missionId = GetMissionId(missionId, missionExternalId);
		organogramAreaExternalId = UrlParameterDecode(organogramAreaExternalId);
		var organogramId = GetOrganogramAreaId(missionId, organogramAreaId, organogramAreaExternalId);
		
		// An area that cannot be resolved gives the same 404 as a damage that does not exist in
		// it.
		if (organogramId.HasValue)
		{
			var model = await service.Get(id, organogramId.Value);

			if (model is not null)
				return model;

			return NotFound();
		}

		return NotFound();
	}
	
	[SwaggerResponse(200)]
	[SwaggerResponse(401, "Unauthorized")]
	[SwaggerResponse(404, type: typeof(string))]
	[SwaggerResponse(500, type: typeof(Common.Exceptions.ServerErrorResult))]
	[HttpGet("externalId/{externalId}")]
	[Authorize]
	public async Task<ActionResult<DamageRestApiContract>> Get(
		string externalId,
		Guid? missionId = null,
		string? missionExternalId = null,
		Guid? organogramAreaId = null,
		string? organogramAreaExternalId = null
	)
	{
		missionExternalId = UrlParameterDecode(missionExternalId);
		missionId = GetMissionId(missionId, missionExternalId);
		organogramAreaExternalId = UrlParameterDecode(organogramAreaExternalId);
		externalId = UrlParameterDecode(externalId);
		var organogramId = GetOrganogramAreaId(missionId, organogramAreaId, organogramAreaExternalId);

		if (organogramId.HasValue)
		{
			// The damage's external id is looked up only inside the resolved area.
			var model = await service.GetByExternalId(externalId, organogramId.Value);

			if (model is not null)
				return model;

			return NotFound();
		}

		return NotFound();
	}
	
	[SwaggerResponse(200)]
	[SwaggerResponse(401, "Unauthorized")]
	[SwaggerResponse(404, type: typeof(string))]
	[SwaggerResponse(500, type: typeof(Common.Exceptions.ServerErrorResult))]
	[HttpGet]
	[Authorize]
	public async Task<ActionResult<List<DamageRestApiContract>>> Get(
		Guid? missionId = null,
		string? missionExternalId = null,
		Guid? organogramAreaId = null,
		string? organogramAreaExternalId = null
	)
	{
		missionExternalId = UrlParameterDecode(missionExternalId);
		missionId = GetMissionId(missionId, missionExternalId);
		organogramAreaExternalId = UrlParameterDecode(organogramAreaExternalId);
		var organogramId = GetOrganogramAreaId(missionId, organogramAreaId, organogramAreaExternalId);

		if (organogramId.HasValue)
		{
			// Returns every damage of the area; the list can be empty, but it is not a 404.
			return await service.Get(organogramId.Value);
		}

		return NotFound();
	}
	
	[SwaggerResponse(200)]
	[SwaggerResponse(400, type: typeof(Common.Exceptions.CX5BadRequestObjectResult))]
	[SwaggerResponse(401, "Unauthorized")]
	[SwaggerResponse(404, type: typeof(string))]
	[SwaggerResponse(500, type: typeof(Common.Exceptions.ServerErrorResult))]
	[HttpPost]
	[Authorize]
	public async Task<ActionResult<AddOperationResultContract>> Add(DamageRestApiContract model,
		Guid? missionId = null,
		string? missionExternalId = null,
		Guid? organogramAreaId = null,
		string? organogramAreaExternalId = null
		)
	{
		missionExternalId = UrlParameterDecode(missionExternalId);
		missionId = GetMissionId(missionId, missionExternalId);
		organogramAreaExternalId = UrlParameterDecode(organogramAreaExternalId);
		organogramAreaId = GetOrganogramAreaId(missionId, organogramAreaId, organogramAreaExternalId);

		// Short-circuits, so CanEditMission is called only once an area has been found, and it
		// receives the resolved mission id.
		if (organogramAreaId.HasValue && await CanEditMission(missionId!.Value))
		{
			// Uniqueness applies per area: an empty ExternalId skips the check, and a non-empty
			// one is checked only against that area.
			var isUnique = string.IsNullOrEmpty(model.ExternalId);

			if (!isUnique)
			{
				isUnique = await service.IsExternalIdUnique(model.ExternalId, organogramAreaId.Value);
			}

			if (isUnique)
			{
				return await service.Add(model, organogramAreaId.Value);
			}
			else
			{
				// A duplicate external id gives a bare 400 with no body.
				return BadRequest();
			}
		}

		// Both an unresolved area and a mission that cannot be edited end here as 404.
		return NotFound();
	}

	[SwaggerResponse(200)]
	[SwaggerResponse(400, type: typeof(Common.Exceptions.CX5BadRequestObjectResult))]
	[SwaggerResponse(401, "Unauthorized")]
	[SwaggerResponse(404, type: typeof(string))]
	[SwaggerResponse(500, type: typeof(Common.Exceptions.ServerErrorResult))]
	[Route("{id}")]
	[HttpPut]
	[Authorize]
	public async Task<ActionResult<OperationResultContract>> Update(
		DamageRestApiContract model,
		Guid id,
		Guid? missionId = null,
		string? missionExternalId = null,
		Guid? organogramAreaId = null,
		string? organogramAreaExternalId = null
		)
	{
		missionExternalId = UrlParameterDecode(missionExternalId);
		missionId = GetMissionId(missionId, missionExternalId);
		organogramAreaExternalId = UrlParameterDecode(organogramAreaExternalId);
		var organogramId = GetOrganogramAreaId(missionId, organogramAreaId, organogramAreaExternalId);
		
		if (organogramId.HasValue && await CanEditMission(missionId!.Value))
		{
			// The damage id and model go to the service together with the area, so the update
			// stays within it.
			return await service.Update(model, id, organogramId.Value);
		}

		return NotFound();
	}


	/// <summary>
	/// Resolves an area id from an external id, an internal id, or both. The external-id match,
	/// restricted to the mission, is taken first. A supplied organogramAreaId then replaces that
	/// result, so with both given the id wins even if the external id points elsewhere. For
	/// example, with the id set and missionId null, any mission's area with that id matches. The
	/// method returns null when nothing matches, and SingleOrDefault throws if more than one record
	/// matches.
	/// </summary>
	private Guid? GetOrganogramAreaId(Guid? missionId, Guid? organogramAreaId, string? organogramAreaExternalId)
	{
		DomainModel.Entitites.OrganogramArea? organogramArea = null;

		if (!string.IsNullOrEmpty(organogramAreaExternalId))
		{
			organogramArea = organogramAreaRepository.GetAll()
				.SingleOrDefault(x => x.ExternalId == organogramAreaExternalId && x.MissionId == missionId!.Value);
		}

		if (organogramAreaId.HasValue) 
		{
			// This assignment overwrites the external-id result, and the mission filter applies
			// only when missionId has a value.
			organogramArea = organogramAreaRepository.GetAll()
			.SingleOrDefault(x => x.Id == organogramAreaId.Value && (!missionId.HasValue || x.MissionId == missionId.Value));
		}

		return organogramArea?.Id;
	}
}
