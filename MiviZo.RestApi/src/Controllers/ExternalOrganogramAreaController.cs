/*
 * Serves organogram area endpoints under a mission named by its external id, not by its internal
 * id. The class adds no actions or logic of its own. It only sets this route and passes the area
 * service, the mission and takeover-history repositories and the mission service to the generic
 * mission base controller.
 */
using MiviZo.RestApi.Contracts.OrganogramArea;
using MiviZo.RestApi.Controllers.Base;
using MiviZo.RestApi.FilterModels;
using MiviZo.RestApi.Interfaces;
using DomainModel.Entitites;
using DomainServices.Interfaces.Missions;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.RestApi.Controllers
{
    /// <summary>
    /// The missionExternalId segment is the mission's external identifier, so callers can address a
    /// mission without knowing its internal id.
    /// </summary>
    [Route("api/v{version:apiVersion}/rest-api/mission/externalid/{missionExternalId}/organogramarea")]
    [ApiController]
    [ApiVersion("1.0")]
    public class ExternalOrganogramAreaController : BaseMissionController<IOrganogramAreaRestApiService, OrganogramAreaRestApiContract>
    {
        public ExternalOrganogramAreaController(IOrganogramAreaRestApiService service, IRepository<Mission> missionRepository, IRepository<ElsMissionTakeOverHistory> elsMissionTakeOverHistoryRepository, IMissionService missionService) : base(service, missionRepository, elsMissionTakeOverHistoryRepository, missionService)
        {
        }
    }
}
