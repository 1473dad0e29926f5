using MiviZo.RestApi.Contracts.Base;
using MiviZo.RestApi.Interfaces;
using DomainModel.Entitites;
using DomainServices.Interfaces.Missions;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;

namespace MiviZo.RestApi.Controllers.Base;

/// <summary>
/// Adds a filtered list scoped to one mission on top of the mission controller's read and update
/// actions.
/// </summary>
[ApiController]
public abstract class BaseFilteredMissionController<TService, TModel, TFilterModel>(
    TService service,
    IRepository<Mission> missionRepository, 
    IRepository<ElsMissionTakeOverHistory> elsMissionTakeOverHistoryRepository,
    IMissionService missionService) : BaseMissionController<TService, TModel>(service, missionRepository, elsMissionTakeOverHistoryRepository, missionService)
    where TService : IBaseFilterMissionRestApiService<TModel, TFilterModel>
    where TModel : BaseRestApiContract
    where TFilterModel : class
{
    /// <summary>
    /// Shadows the base field so the filter overload of Get, which only the filter service type
    /// has, can be called.
    /// </summary>
    private readonly TService service = service;

    /// <summary>
    /// این متد سرویس برای دریافت اطلاعات روی واسطه رست اجرا می شود
    /// </summary>
    /// <returns> یک بیس رست آی پی آی مدل باز میگرداند </returns>
    /// <remarks>
    /// ارسال: 
    /// 
    ///     GET {url}/GetType/id
    ///          * url => آدرس سرور که در تنظیمات jalravo قرار دارد
    ///          * id => آی دی1 که باید مشخص شود
    /// دریافت:
    /// </remarks>
    /// <response code="200"></response>
    /// <response code="401">Unauthorized</response>
    /// <response code="404">Not Found</response>
    /// <response code="500"><see cref="Common.Exceptions.ServerErrorResult"/>خطایی غیر منتظره رخ داده است</response>
    [Authorize]
    [HttpGet("filter/")]
    [SwaggerResponse(200)]
    [SwaggerResponse(401, "Unauthorized")]
    [SwaggerResponse(404, "", Type = typeof(string))]
    [SwaggerResponse(500, "خطایی غیر منتظره رخ داده است", Type = typeof(Common.Exceptions.ServerErrorResult))]
    public async Task<List<TModel>?> Get([FromQuery] TFilterModel filterModel, Guid? missionId, string? missionExternalId)
    {
        // The mission can be given by internal id or by external id; the internal id wins when
        // both are present.
        missionExternalId = UrlParameterDecode(missionExternalId);
        missionId = GetMissionId(missionId, missionExternalId);
        // A null result means the mission was not found or is being taken over or deleted; the
        // caller gets an empty body, not a 404.
        return missionId is not null ? await service.Get(filterModel, missionId.Value) : null;
    }
}
