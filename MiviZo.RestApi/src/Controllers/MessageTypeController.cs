/*
 * Exposes message types under rest-api/message-type through a generic filtered base controller
 * typed with the message type service, contract and filter model; it declares only its
 * constructor.
 */
using MiviZo.RestApi.Contracts.Message;
using MiviZo.RestApi.Controllers.Base;
using MiviZo.RestApi.FilterModels;
using MiviZo.RestApi.Interfaces;
using Microsoft.AspNetCore.Mvc;
namespace MiviZo.RestApi.Controllers
{
    [ApiController]
    [ApiVersion("1.0")]
    [Route("api/v{version:apiVersion}/rest-api/message-type")]
    public class MessageTypeController : BaseFilteredController<IMessageTypeRestApiService, MessageTypeRestApiContract, MessageTypeFilterModel>
    {
        public MessageTypeController(IMessageTypeRestApiService service)
            : base(service) { }
    }
}
