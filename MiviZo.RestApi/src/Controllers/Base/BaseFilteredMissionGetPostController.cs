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
/// Same filtered list as BaseFilteredMissionController, built on the get and post mission base
/// instead of the one with update.
/// </summary>
[ApiController]
public abstract class BaseFilteredMissionGetPostController<TService, TModel, TFilterModel>(
    TService service, 
    IRepository<Mission> missionRepository, 
    IRepository<ElsMissionTakeOverHistory> elsMissionTakeOverHistoryRepository,
    IMissionService missionService) : BaseMissionGetPostController<TService, TModel>(service, missionRepository, elsMissionTakeOverHistoryRepository, missionService)
    where TService : IBaseFilterMissionRestApiService<TModel, TFilterModel>
    where TModel : BaseRestApiContract
    where TFilterModel : class
{
    /// <summary>
    /// Protected so that further derived controllers can reach the filter service.
    /// </summary>
    protected readonly TService service = service;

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
    public async Task<List<TModel>?> Get([FromQuery] TFilterModel filterModel, Guid? missionId, string missionExternalId)
    {
        // The external id is decoded before GetMissionId compares it with stored values.
        missionExternalId = UrlParameterDecode(missionExternalId);
        missionId = GetMissionId(missionId, missionExternalId);
        // Null means no usable mission; a mission that is being taken over or deleted is treated
        // the same as one that is missing.
        return missionId is not null ? await service.Get(filterModel, missionId.Value) : null;
    }
}
