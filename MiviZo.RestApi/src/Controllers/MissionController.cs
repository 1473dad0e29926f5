/*
 * Exposes missions under rest-api/mission through a generic filtered base controller typed with
 * the mission service, contract and filter model; it declares only its constructor.
 */
using MiviZo.RestApi.Contracts.Mission;
using MiviZo.RestApi.Controllers.Base;
using MiviZo.RestApi.FilterModels;
using MiviZo.RestApi.Interfaces;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.RestApi.Controllers
{
    [ApiController]
    [ApiVersion("1.0")]
    [Route("api/v{version:apiVersion}/rest-api/mission")]
    public class MissionController : BaseFilteredController<IMissionRestApiService, MissionRestApiContract, MissionFilterModel>
    {
        public MissionController(IMissionRestApiService missionRestApiService) : base(missionRestApiService) { }
    }
}
