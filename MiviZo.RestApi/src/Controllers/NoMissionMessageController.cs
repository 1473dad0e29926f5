/*
 * Exposes messages under rest-api/no-mission-message, a route with no mission id, using the same
 * message contract and filter model as the mission message controller. Only the constructor is
 * declared here.
 */
using Microsoft.AspNetCore.Mvc;
using MiviZo.RestApi.Contracts.Message;
using MiviZo.RestApi.FilterModels;
using MiviZo.RestApi.Interfaces;
using MiviZo.RestApi.Controllers.Base;
namespace MiviZo.RestApi.Controllers
{
    [ApiController]
    [ApiVersion("1.0")]
    [Route("api/v{version:apiVersion}/rest-api/no-mission-message")]
    public class NoMissionMessageController : BaseFilteredGetPostController<INoMissionMessageRestApiService, MessageRestApiContract, MessageFilterModel>
    {
        public NoMissionMessageController(INoMissionMessageRestApiService service) : base(service) { }
    }
}
