using MiviZo.RestApi.Contracts.Base;
using MiviZo.RestApi.Interfaces;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Missions;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;

namespace MiviZo.RestApi.Controllers.Base;

/// <summary>
/// Adds an update action to the mission get and post controller, allowed only on missions that
/// exist and can be edited.
/// </summary>
[ApiController]
public abstract class BaseMissionController<TService, TModel>(
    TService service,
    IRepository<Mission> missionRepository, 
    IRepository<ElsMissionTakeOverHistory> elsMissionTakeOverHistoryRepository,
    IMissionService missionService) : BaseMissionGetPostController<TService, TModel>(service, missionRepository, elsMissionTakeOverHistoryRepository, missionService)
    where TService : IBaseMissionRestApiService<TModel>
    where TModel : BaseRestApiContract
{
    /// <summary>
    /// این متد سرویس برای دریافت اطلاعات روی واسطه رست اجرا می شود
    /// </summary>
    /// <returns> یک لیست از بیس رست آی پی آی مدل باز میگرداند </returns>
    /// <remarks>
    /// ارسال: 
    /// 
    ///     PUT {url}/EditType/id
    ///          * url => آدرس سرور که در تنظیمات jalravo قرار دارد
    ///          * id => آی دی1 که باید مشخص شود
    /// دریافت:
    /// {
    ///     a:1,
    ///     b:2
    /// }
    /// </remarks>
    /// <response code="200"></response>
    /// <response code="400"><see cref="Common.Exceptions.CX5BadRequestObjectResult"/>درخواست کاربر ناقص می باشد</response>
    /// <response code="401">Unauthorized</response>
    /// <response code="404"></response>
    /// <response code="500"><see cref="Common.Exceptions.ServerErrorResult"/>خطایی غیر منتظره رخ داده است</response>

    [Authorize]
    [Route("{id}")]
    [HttpPut]
    [SwaggerResponse(200)]
    [SwaggerResponse(400, "درخواست کاربر ناقص می باشد", Type = typeof(Common.Exceptions.CX5BadRequestObjectResult))]
    [SwaggerResponse(401, "Unauthorized")]
    [SwaggerResponse(500, "خطایی غیر منتظره رخ داده است", Type = typeof(Common.Exceptions.ServerErrorResult))]
    [SwaggerResponse(404, "", Type = typeof(string))]
    public async Task<ActionResult<OperationResultContract>> Update(TModel model, Guid id, Guid? missionId, string? missionExternalId)
    {
        // The mission must resolve and pass CanEditMission before the update runs; otherwise the
        // result is 404.
        missionExternalId = UrlParameterDecode(missionExternalId);
        missionId = GetMissionId(missionId, missionExternalId);
        if (missionId is not null && await CanEditMission(missionId.Value))
        {
            // The update is scoped to the mission, so a record id from another mission can be
            // rejected by the service.
            var result = await service.Update(model, id, missionId.Value);
            return result;
        }

        // A missing mission, a locked ELS mission and one that cannot be edited all give the same
        // 404.
        return NotFound();
    }
}
