/*
 * Exposes mobile devices under rest-api/mobile-device through a generic base controller typed with
 * the device service and contract. Its route has no mission id, and it declares only its
 * constructor.
 */
using MiviZo.RestApi.Contracts.Dictionary;
using MiviZo.RestApi.Controllers.Base;
using MiviZo.RestApi.Interfaces;
using Microsoft.AspNetCore.Mvc;
namespace MiviZo.RestApi.Controllers
{
    [ApiController]
    [ApiVersion("1.0")]
    [Route("api/v{version:apiVersion}/rest-api/mobile-device")]
    public class MobileDevicesController : BaseController<IMobileDeviceRestApiService, MobileDeviceRestApiContract>
    {
        public MobileDevicesController(IMobileDeviceRestApiService mobileDeviceRestApiService)
            : base(mobileDeviceRestApiService) { }
    }
}
