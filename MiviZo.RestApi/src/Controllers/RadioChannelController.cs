/*
 * Binds the radio channel REST service to the generic base controller under the radio-channel
 * route. All of its actions come from BaseController.
 */
using MiviZo.RestApi.Contracts.Dictionary;
using MiviZo.RestApi.Controllers.Base;
using MiviZo.RestApi.Interfaces;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.RestApi.Controllers
{
    [Route("api/v{version:apiVersion}/rest-api/radio-channel")]
    [ApiController]
    [ApiVersion("1.0")]
    public class RadioChannelController : BaseController<IRadioChannelRestApiService, RadioChannelRestApiContract>
    {
        public RadioChannelController(IRadioChannelRestApiService radioChannelService)
            : base(radioChannelService)
        {

        }
    }
}
