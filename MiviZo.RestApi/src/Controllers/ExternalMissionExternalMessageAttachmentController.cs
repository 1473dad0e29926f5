/*
 * Exposes BaseMessageAttachmentController's attachment actions on a route where both the mission
 * and the message are addressed by external id. The constructor forwards only the attachment
 * service and the message repository to the base.
 */
using MiviZo.RestApi.Controllers.Base;
using MiviZo.RestApi.Interfaces;
using DomainModel.Entitites.Messages;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.RestApi.Controllers;

[Route($"api/v{{version:apiVersion}}/{RestApiConstants.RestApiPath}/mission/externalid/{{missionExternalId}}/message/externalid/{{messageExternalId}}/attachment")]
[ApiController]
[ApiVersion("1.0")]
public class ExternalMissionExternalMessageAttachmentController : BaseMessageAttachmentController
{
    public ExternalMissionExternalMessageAttachmentController(IMessageAttachmentRestApiService messageAttachmentRestApiService, IRepository<Message> messageRepository) : base(messageAttachmentRestApiService, messageRepository)
    {
    }
}
