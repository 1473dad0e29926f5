/*
 * Exposes BaseMessageAttachmentController's attachment actions on a route where the mission is
 * addressed by external id and the message by internal messageId. The constructor forwards the
 * attachment service and the message repository unchanged.
 */
using MiviZo.RestApi.Controllers.Base;
using MiviZo.RestApi.Interfaces;
using DomainModel.Entitites.Messages;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.RestApi.Controllers;

[Route($"api/v{{version:apiVersion}}/{RestApiConstants.RestApiPath}/mission/externalid/{{missionExternalId}}/message/{{messageId}}/attachment")]
[ApiController]
[ApiVersion("1.0")]
public class ExternalMissionMessageAttachmentController : BaseMessageAttachmentController
{
    public ExternalMissionMessageAttachmentController(IMessageAttachmentRestApiService messageAttachmentRestApiService, IRepository<Message> messageRepository) : base(messageAttachmentRestApiService, messageRepository)
    {
    }
}
