using MiviZo.RestApi.Contracts.Base;
using MiviZo.RestApi.Interfaces;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;

namespace MiviZo.RestApi.Controllers.Base;

/// <summary>
/// Generic controller that reads records by internal id, by external id or by filter, and adds or
/// updates by external id. Every action requires an authorized caller.
/// </summary>
[Route("api/[controller]")]
[ApiController]
public class BaseFilteredGetPostController<TService, TModel, TFilterModel>(
    TService service
    ) : BaseRestApiController
    where TService : IBaseRestFilterApiService<TModel, TFilterModel>
    where TModel : BaseRestApiContract
    where TFilterModel : class
{

    /// <summary>
    /// Kept protected so derived controllers can call extra members of the same service.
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
    [HttpGet("{id:Guid}")]
    [SwaggerResponse(200)]
    [SwaggerResponse(401, "Unauthorized")]
    [SwaggerResponse(404, "Not Found")]
    [SwaggerResponse(500, "خطایی غیر منتظره رخ داده است", Type = typeof(Common.Exceptions.ServerErrorResult))]
    public async Task<ActionResult<TModel>> Get(Guid id)
    {
        // A missing record comes back from the service as null and is turned into a 404 rather
        // than an empty 200 body.
        var model = await service.Get(id);
        return model is not null ? model : NotFound();
    }

    /// <summary>
    /// این متد سرویس برای دریافت اطلاعات روی واسطه رست اجرا می شود
    /// </summary>
    /// <returns> یک بیس رست آی پی آی مدل باز میگرداند </returns>
    /// <remarks>
    /// ارسال: 
    /// 
    ///     POST {url}/GetType/id
    ///          * url => آدرس سرور که در تنظیمات jalravo قرار دارد
    ///          * id => آی دی1 که باید مشخص شود
    /// دریافت:
    /// </remarks>
    /// <response code="200"></response>
    /// <response code="401">Unauthorized</response>
    /// <response code="404">Not Found</response>
    /// <response code="500"><see cref="Common.Exceptions.ServerErrorResult"/>خطایی غیر منتظره رخ داده است</response>
    [Authorize]
    [HttpPost("externalId/{externalId}")]
    [SwaggerResponse(200)]
    [SwaggerResponse(401, "Unauthorized")]
    [SwaggerResponse(404, "Not Found")]
    [SwaggerResponse(500, "خطایی غیر منتظره رخ داده است", Type = typeof(Common.Exceptions.ServerErrorResult))]
    public async Task<ActionResult<DomainServices.Contracts.Common.OperationResultContract>> AddOrUpdate(string externalId, [FromBody]TModel model)
    {
        // The external id arrives as a URL segment, so it is decoded before lookup; without this
        // an id holding encoded characters would never match the stored value.
        externalId = UrlParameterDecode(externalId);
        var oldModel = await service.GetByExternalId(externalId);
        // An existing record is updated in place under its internal id, so a repeated post with
        // the same external id never creates a duplicate.
        if (oldModel != null)
        {
            var result = await service.Update(oldModel.Id, model);
            return result;
        }

        // The external id from the route overrides any value in the body, so a new record is
        // always stored under the id it was posted to.
        model.ExternalId = externalId;
        var result2 = await service.Add(model);
        return result2;

    }
    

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
    [HttpGet("externalId/{externalId}")]
    [SwaggerResponse(200)]
    [SwaggerResponse(401, "Unauthorized")]
    [SwaggerResponse(404, "Not Found")]
    [SwaggerResponse(500, "خطایی غیر منتظره رخ داده است", Type = typeof(Common.Exceptions.ServerErrorResult))]
    public async Task<ActionResult<TModel>> Get(string externalId)
    {
        // Decoded the same way as in AddOrUpdate so both routes match the same stored external id.
        externalId = UrlParameterDecode(externalId);
        var model = await service.GetByExternalId(externalId);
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
    public async Task<List<TModel>> Get([FromQuery]TFilterModel filterModel)
    {

        // The filter is bound from the query string; with no query parameters it is whatever the
        // binder builds for an empty query.
        return await service.Get(filterModel);

    }

    /// <summary>
    /// این متد سرویس برای دریافت اطلاعات روی واسطه رست اجرا می شود
    /// </summary>
    /// <returns> یک بیس رست آی پی آی مدل باز میگرداند </returns>
    /// <remarks>
    /// ارسال: 
    /// 
    ///     POST {url}/GetType
    ///          * url => آدرس سرور که در تنظیمات jalravo قرار دارد
    /// دریافت:
    /// </remarks>
    /// <response code="200"></response>
    /// <response code="400"><see cref="Common.Exceptions.CX5BadRequestObjectResult"/>درخواست کاربر ناقص می باشد</response>
    /// <response code="401">Unauthorized</response>
    /// <response code="500"><see cref="Common.Exceptions.ServerErrorResult"/>خطایی غیر منتظره رخ داده است</response>
    [Authorize]
    [HttpPost]
    [SwaggerResponse(200)]
    [SwaggerResponse(400, "درخواست کاربر ناقص می باشد", Type = typeof(Common.Exceptions.CX5BadRequestObjectResult))]
    [SwaggerResponse(401, "Unauthorized")]
    [SwaggerResponse(500, "خطایی غیر منتظره رخ داده است", Type = typeof(Common.Exceptions.ServerErrorResult))]
    public async Task<DomainServices.Contracts.Common.AddOperationResultContract> Add(TModel model)
    {
        // Errors from the service come back inside the result contract rather than as an HTTP
        // status.
        return await service.Add(model);
    }
}
