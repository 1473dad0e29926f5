using MiviZo.RestApi.Contracts.Base;
using MiviZo.RestApi.Interfaces;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;

namespace MiviZo.RestApi.Controllers.Base;

/// <summary>
/// Read-only controller: fetches one record by internal id or all records, with no mission scope.
/// </summary>
[ApiController]
public abstract class BaseGetController<TService, TModel>(TService service) : BaseRestApiController 
    where TService : IBaseGetRestApiService<TModel>
    where TModel : BaseRestApiContract
{
    /// <summary>
    /// Private, so derived controllers keep their own reference to the service if they need it.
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
    [HttpGet("{id:Guid}")]
    [SwaggerResponse(200)]
    [SwaggerResponse(401, "Unauthorized")]
    [SwaggerResponse(404, "Not Found")]
    [SwaggerResponse(500, "خطایی غیر منتظره رخ داده است", Type = typeof(Common.Exceptions.ServerErrorResult))]
    public async Task<ActionResult<TModel>> Get(Guid id)
    {
        // A null from the service becomes a 404.
        var model = await service.Get(id);
        return model is not null ? model : NotFound();
    }

    /// <summary>
    /// این متد سرویس برای دریافت اطلاعات روی واسطه رست اجرا می شود
    /// </summary>
    /// <returns> یک لیست از بیس رست آی پی آی مدل باز میگرداند </returns>
    /// <response code="200"></response>
    /// <remarks>
    /// ارسال: 
    /// 
    ///     GET {url}/GetType 
    ///          * url => آدرس سرور که در تنظیمات jalravo قرار دارد
    /// دریافت:
    /// </remarks>
    /// <response code="200"></response>
    /// <response code="401">Unauthorized</response>
    /// <response code="500"><see cref="Common.Exceptions.ServerErrorResult"/>خطایی غیر منتظره رخ داده است</response>

    [Authorize]
    [HttpGet]
    [SwaggerResponse(200)]
    [SwaggerResponse(401, "Unauthorized")]
    [SwaggerResponse(500, "خطایی غیر منتظره رخ داده است", Type = typeof(Common.Exceptions.ServerErrorResult))]
    public async Task<ActionResult<List<TModel>>> Get()
    {
        // Returns every record without paging; an empty list gives 200 with an empty array.
        var contracts = await service.Get();
        return contracts;
    }
}
