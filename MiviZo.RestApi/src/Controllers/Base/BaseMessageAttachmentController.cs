using MiviZo.RestApi.Contracts.Message;
using MiviZo.RestApi.Interfaces;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Common;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;

namespace MiviZo.RestApi.Controllers.Base;

/// <summary>
/// Attachments are always reached through their parent message, given by internal or external id.
/// </summary>
[ApiController]
public abstract class BaseMessageAttachmentController(
    IMessageAttachmentRestApiService messageAttachmentRestApiService,
    IRepository<Message> messageRepository) : BaseRestApiController
{
    private readonly IRepository<Message> messageRepository = messageRepository;
    private readonly IMessageAttachmentRestApiService messageAttachmentRestApiService = messageAttachmentRestApiService;

    /// <summary>
    /// این متد سرویس برای دریافت اطلاعات روی واسطه رست اجرا می شود
    /// </summary>
    /// <returns> یک بیس رست آی پی آی مدل باز میگرداند </returns>
    /// <remarks>
    /// ارسال: 
    /// 
    ///     GET {url}/GetMessageType/id
    ///          * url => آدرس سرور که در تنظیمات jalravo قرار دارد
    ///          * id => آی دی1 که باید مشخص شود
    /// دریافت:
    /// {
    ///     id:id1
    /// }
    /// </remarks>
    /// <response code="200"></response>
    /// <response code="401">Unauthorized</response>
    /// <response code="404"></response>
    /// <response code="500"><see cref="Common.Exceptions.ServerErrorResult"/>خطایی غیر منتظره رخ داده است</response>
    [Authorize]
    [HttpGet("{id:Guid}")]
    [SwaggerResponse(200)]
    [SwaggerResponse(401, "Unauthorized")]
    [SwaggerResponse(404,"",Type = typeof(string))]
    [SwaggerResponse(500, "خطایی غیر منتظره رخ داده است", Type = typeof(Common.Exceptions.ServerErrorResult))]
    public async Task<MessageAttachmentRestApiContract?> Get(Guid id, Guid? messageId, string messageExternalId)
    {
        // The message external id is decoded before it is compared.
        messageExternalId = UrlParameterDecode(messageExternalId);
        messageId = GetMessageId(messageId, messageExternalId);
        // Null means the message does not exist; the attachment lookup is limited to that message.
        return messageId is not null ? await messageAttachmentRestApiService.Get(id, messageId.Value) : null;
    }

    /// <summary>
    /// این متد سرویس برای دریافت اطلاعات روی واسطه رست اجرا می شود
    /// </summary>
    /// <returns> یک بیس رست آی پی آی مدل باز میگرداند </returns>
    /// <remarks>
    /// ارسال: 
    /// 
    ///     GET {url}/GetMessageType/id
    ///          * url => آدرس سرور که در تنظیمات jalravo قرار دارد
    ///          * id => آی دی1 که باید مشخص شود
    /// دریافت:
    /// {
    ///     id:id1
    /// }
    /// </remarks>
    /// <response code="200"></response>
    /// <response code="401">Unauthorized</response>
    /// <response code="404"></response>
    /// <response code="500"><see cref="Common.Exceptions.ServerErrorResult"/>خطایی غیر منتظره رخ داده است</response>
    [Authorize]
    [HttpGet("externalId/{externalId}")]
    [SwaggerResponse(200)]
    [SwaggerResponse(401, "Unauthorized")]
    [SwaggerResponse(404, "", Type = typeof(string))]
    [SwaggerResponse(500, "خطایی غیر منتظره رخ داده است", Type = typeof(Common.Exceptions.ServerErrorResult))]
    public async Task<MessageAttachmentRestApiContract?> Get(string externalId, Guid? messageId, string messageExternalId)
    {
        // Both ids are decoded; the attachment's external id is looked up only within the resolved
        // message.
        messageExternalId = UrlParameterDecode(messageExternalId);
        externalId = UrlParameterDecode(externalId);
        messageId = GetMessageId(messageId, messageExternalId);
        return messageId is not null ? await messageAttachmentRestApiService.GetByExternalId(externalId, messageId.Value) : null;
    }

    /// <summary>
    /// این متد سرویس برای دریافت اطلاعات روی واسطه رست اجرا می شود
    /// </summary>
    /// <returns> یک بیس رست آی پی آی مدل باز میگرداند </returns>
    /// <remarks>
    /// ارسال: 
    /// 
    ///     GET {url}/AllType
    ///          * url => آدرس سرور که در تنظیمات jalravo قرار دارد
    /// دریافت:
    /// {
    ///     در این مسیر هیچ پارامتری ارسال نمی شود
    /// }
    /// </remarks>
    /// <response code="200"></response>
    /// <response code="401">Unauthorized</response>
    /// <response code="404"></response>
    /// <response code="500"><see cref="Common.Exceptions.ServerErrorResult"/>خطایی غیر منتظره رخ داده است</response>

    [Authorize]
    [HttpGet]
    [SwaggerResponse(200)]
    [SwaggerResponse(401, "Unauthorized")]
    [SwaggerResponse(404, "", Type = typeof(string))]
    [SwaggerResponse(500, "خطایی غیر منتظره رخ داده است", Type = typeof(Common.Exceptions.ServerErrorResult))]
    public async Task<List<MessageAttachmentRestApiContract>?> Get(Guid? messageId, string messageExternalId)
    {
        // Lists every attachment of one message; null means the message was not found.
        messageExternalId = UrlParameterDecode(messageExternalId);
        messageId = GetMessageId(messageId, messageExternalId);
        return messageId is not null ? await messageAttachmentRestApiService.Get(messageId.Value) : null;
    }

    /// <summary>
    /// این متد سرویس برای دریافت اطلاعات روی واسطه رست اجرا می شود
    /// </summary>
    /// <returns> یک بیس رست آی پی آی مدل باز میگرداند </returns>
    /// <remarks>
    /// ارسال: 
    /// 
    ///     POST {url}/AddType
    ///          * url => آدرس سرور که در تنظیمات jalravo قرار دارد
    /// دریافت:
    /// {        
    ///     ApplicationUserExternalId :رشته کاراکتری
    ///     Description :رشته کاراکتری
    ///     ExternalId :رشته کاراکتری
    ///     MessagesID :گوید
    ///     StreamName :رشته کاراکتری
    ///     Stream :base64string
    /// }
    /// </remarks>
    /// <response code="200"></response>
    /// <response code="400"><see cref="Common.Exceptions.CX5BadRequestObjectResult"/>درخواست کاربر ناقص می باشد</response>
    /// <response code="401">Unauthorized</response>
    /// <response code="404"></response>
    /// <response code="500"><see cref="Common.Exceptions.ServerErrorResult"/>خطایی غیر منتظره رخ داده است</response>

    [Authorize]
    [HttpPost]
    [SwaggerResponse(200)]
    [SwaggerResponse(400, "درخواست کاربر ناقص می باشد", Type = typeof(Common.Exceptions.CX5BadRequestObjectResult))]
    [SwaggerResponse(401, "Unauthorized")]
    [SwaggerResponse(500, "خطایی غیر منتظره رخ داده است", Type = typeof(Common.Exceptions.ServerErrorResult))]
    [SwaggerResponse(404, "Message not Found", Type = typeof(string))]
    public async Task<AddOperationResultContract> Add(MessageAttachmentRestApiContract model, Guid? messageId, string messageExternalId)
    {
        // Validation failures come back as a failed result with an empty Guid instead of an HTTP
        // error code.
        messageExternalId = UrlParameterDecode(messageExternalId);
        messageId = GetMessageId(messageId, messageExternalId);
        if (messageId is not null)
        {
            // An empty external id skips the check, so several attachments without one may share a
            // message; a non-empty one must be unique within that message.
            if (string.IsNullOrEmpty(model.ExternalId) || await messageAttachmentRestApiService.IsExternalIdUnique(model.ExternalId, messageId.Value))
            {
                return await messageAttachmentRestApiService.Add(model, messageId.Value);
            }
            else
            {
                return new AddOperationResultContract(Guid.Empty, false, "ExternalID must be unique");
            }
        }

        return new AddOperationResultContract(Guid.Empty, false, "Message not Found");
    }
    /// <summary>
    /// An internal id is checked only for existence. The external-id path maps "not found", which
    /// SingleOrDefault gives as an empty Guid, to null.
    /// </summary>
    private Guid? GetMessageId(Guid? messageId, string messageExternalId)
    {
        if (messageId is not null)
        {
            // With an internal id given, the external id is ignored even when the internal id
            // matches no message.
            if (messageRepository.Any(o => o.Id == messageId))
            {
                return messageId;
            }

            return null;
        }
        
        if (string.IsNullOrEmpty(messageExternalId))
        {
            return null;
        }

        // SingleOrDefault throws if two messages share the external id.
        messageId = (from o in messageRepository.GetAll()
            where o.ExternalId == messageExternalId
            select o.Id).SingleOrDefault();   
        return messageId == Guid.Empty ? null : messageId;
    }
}
