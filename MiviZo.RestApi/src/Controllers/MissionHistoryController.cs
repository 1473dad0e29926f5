/*
 * Exposes mission history under rest-api/mission-history through a generic filtered get base
 * controller typed with the history service, contract and filter model. The class itself declares
 * nothing beyond its constructor.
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
    [Route("api/v{version:apiVersion}/rest-api/mission-history")]
    public class MissionHistoryController : BaseFilteredGetController<IMissionHistoryRestApiService, MissionHistoryRestApiContract, MissionHistoryFilterModel>
    {
        public MissionHistoryController(IMissionHistoryRestApiService missionHistoryRestApiService)
            : base(missionHistoryRestApiService) { }
    }
}
