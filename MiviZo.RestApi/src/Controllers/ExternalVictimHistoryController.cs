/*
 * Reuses the victim history controller under a route that names the mission by its external id.
 * Each dependency it takes is passed straight to that base, and it adds no actions or state.
 */
using MiviZo.RestApi.Interfaces;
using DomainModel.Entitites;
using DomainServices.Interfaces.Missions;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.RestApi.Controllers
{
    /// <summary>
    /// Here victim history is reached through missionExternalId instead of through the internal
    /// mission id.
    /// </summary>
    [Route("api/v{version:apiVersion}/rest-api/mission/externalid/{missionExternalId}/victim-history")]
    [ApiController]
    [ApiVersion("1.0")]
    public class ExternalVictimHistoryController : VictimHistoryController
    {
        public ExternalVictimHistoryController(IVictimHistoryRestApiService service, IRepository<Mission> missionRepository, IRepository<ElsMissionTakeOverHistory> elsMissionTakeOverHistoryRepository, IMissionService missionService) : base(service, missionRepository, elsMissionTakeOverHistoryRepository, missionService)
        {
        }
    }
}
