/*
 * Reuses the victim controller unchanged under a route that names the mission by its external id.
 * Each dependency it takes goes straight to that base, and it declares nothing else.
 */
using MiviZo.RestApi.Interfaces;
using DomainModel.Entitites;
using DomainServices.Interfaces.Missions;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.RestApi.Controllers
{
    /// <summary>
    /// The only difference from the inherited victim controller is the missionExternalId route
    /// segment.
    /// </summary>
    [Route("api/v{version:apiVersion}/rest-api/mission/externalid/{missionExternalId}/victim")]
    [ApiController]
    [ApiVersion("1.0")]
    public class ExternalVictimController : VictimController
    {
        public ExternalVictimController(IVictimRestApiService service, IRepository<Mission> missionRepository, IRepository<ElsMissionTakeOverHistory> elsMissionTakeOverHistoryRepository, IMissionService missionService) : base(service, missionRepository, elsMissionTakeOverHistoryRepository, missionService)
        {
        }
    }
}
