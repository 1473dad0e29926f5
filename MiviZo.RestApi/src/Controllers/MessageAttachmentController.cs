/*
 * Serves attachments of a single message under the mission, message and attachment route. All
 * actions come from the base attachment controller, which receives the attachment service and the
 * message repository.
 */
using MiviZo.RestApi.Controllers.Base;
using MiviZo.RestApi.Interfaces;
using DomainModel.Entitites.Messages;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;
using System.Diagnostics.CodeAnalysis;
using System.Net.Http;
using System.Net.Mime;
using Microsoft.Extensions.Configuration;
using Microsoft.AspNetCore.Http;
using Framework.DataAccess.DataContext.Repositories;

namespace MiviZo.RestApi.Controllers
{
    [ApiController]
    [ApiVersion("1.0")]
    [Route("api/v{version:apiVersion}/rest-api/mission/{missionId}/message/{messageId}/attachment")]
    public class MessageAttachmentController: BaseMessageAttachmentController
    {
        /// <summary>
        /// Both dependencies go straight to the base class; this controller keeps no state of its
        /// own.
        /// </summary>
        public MessageAttachmentController(
            IMessageAttachmentRestApiService messageAttachmentRestApiService,
            IRepository<Message> messageRepository)
            : base(messageAttachmentRestApiService, messageRepository) { }
    }
}
