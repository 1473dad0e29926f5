/*
 * Generic base for controllers that serve a per-mission resource type TModel through a service
 * TService. Each of the three GET actions first URL-decodes the optional mission external id. It
 * then resolves that id together with missionId into one mission Guid through the inherited
 * GetMissionId, and answers 404 when the result is null. The service is queried only after a
 * mission is found: by item Guid, by item external id, or for the mission's whole list. The
 * controller keeps no state beyond the injected service and repositories.
 */
using MiviZo.RestApi.Interfaces;
using DomainModel.Entitites;
using Framework.DataAccess.DataContext.Repositories;
using DomainServices.Interfaces;
using DomainServices.Interfaces.Missions;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;
using MiviZo.RestApi.Contracts.Base;
using Common.Exceptions;
using DomainServices.Contracts.Common;

namespace MiviZo.RestApi.Controllers.Base;

[ApiController]
public abstract class BaseMissionGetPostController<TService, TModel>
    : BaseGetMissionIdController where TService : IBaseMissionRestApiService<TModel> where TModel : BaseRestApiContract
{
    protected readonly TService service;
    protected readonly IRepository<Mission> missionRepository;
    protected readonly IRepository<ElsMissionTakeOverHistory> elsMissionTakeOverHistoryRepository;

    /// <summary>
    /// The two repositories go both to the base constructor and into this class's own fields, while
    /// missionService is only passed on to the base.
    /// </summary>
    public BaseMissionGetPostController(TService service, IRepository<Mission> missionRepository, IRepository<ElsMissionTakeOverHistory> elsMissionTakeOverHistoryRepository,IMissionService missionService) : base(
        missionRepository, elsMissionTakeOverHistoryRepository, missionService)
    {
        this.service = service;
        this.missionRepository = missionRepository;
        this.elsMissionTakeOverHistoryRepository = elsMissionTakeOverHistoryRepository;
    }


    [Authorize]
    [HttpGet("{id:Guid}")]
    [SwaggerResponse(200)]
    [SwaggerResponse(401, Description = "Unauthorized")]
    [SwaggerResponse(404, Type = typeof(string))]
    [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
    public async Task<ActionResult<TModel>> Get(Guid id, Guid? missionId, string ?missionExternalId)
    {
        // Decoding comes before GetMissionId, so GetMissionId receives the unescaped external id.
        missionExternalId = UrlParameterDecode(missionExternalId);
        missionId = GetMissionId(missionId,missionExternalId);
        if (missionId != null)
        {
            TModel model = await service.Get(id, missionId.Value);
            if (model != null)
                return model;
            // A missing item and a missing mission both give 404, but the body names which type
            // was absent: TModel here and Mission below.
            return NotFound(typeof(TModel));
        }

       return NotFound(typeof(Mission));
    }


    [Authorize]
    [HttpGet("externalId/{externalId}")]
    [SwaggerResponse(200)]
    [SwaggerResponse(401, Description = "Unauthorized")]
    [SwaggerResponse(404, Type = typeof(string))]
    [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
    public async Task<ActionResult<TModel>> Get(string externalId, Guid? missionId, string? missionExternalId)
    {
        missionExternalId = UrlParameterDecode(missionExternalId);
        // Both the item external id and the mission external id are unescaped before use, e.g.
        // "A%2F1" reaches the service as "A/1".
        externalId = UrlParameterDecode(externalId);
        missionId = GetMissionId(missionId,missionExternalId);
        if (missionId != null)
        {
            TModel model = await service.GetByExternalId(externalId, missionId.Value);
            if (model != null)
                return model;
            return NotFound();
        }

        return NotFound();
    }


    [Authorize]
    [HttpGet]
    [SwaggerResponse(200)]
    [SwaggerResponse(401, Description = "Unauthorized")]
    [SwaggerResponse(404, Type = typeof(string))]
    [SwaggerResponse(500, Type = typeof(ServerErrorResult))]
    public async Task<ActionResult<List<TModel>>> Get(Guid? missionId, string ?missionExternalId)
    {
        missionExternalId = UrlParameterDecode(missionExternalId);
        missionId = GetMissionId(missionId,missionExternalId);
        if (missionId != null)
        {
            var models = await service.Get(missionId.Value);
            // Once a mission is found, the result is always 200 with the list, even when the list
            // is empty. The 404 below only means no mission was resolved.
            return models;
        }

        return NotFound();
    }
}
