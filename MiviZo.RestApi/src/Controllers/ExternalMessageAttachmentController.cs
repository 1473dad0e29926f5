/*
 * Exposes BaseMessageAttachmentController's attachment actions on a route where the mission is
 * addressed by internal id and the message by external id. The constructor only forwards the
 * attachment service and the message repository to the base.
 */
using MiviZo.RestApi.Controllers.Base;
using MiviZo.RestApi.Interfaces;
using DomainModel.Entitites.Messages;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.RestApi.Controllers;

[Route($"api/v{{version:apiVersion}}/{RestApiConstants.RestApiPath}/mission/{{missionId}}/message/externalid/{{messageExternalId}}/attachment")]
[ApiController]
[ApiVersion("1.0")]
public class ExternalMessageAttachmentController : BaseMessageAttachmentController
{
    public ExternalMessageAttachmentController(IMessageAttachmentRestApiService messageAttachmentRestApiService, IRepository<Message> messageRepository) : base(messageAttachmentRestApiService, messageRepository)
    {
    }

}
