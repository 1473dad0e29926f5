/*
 * Serves damage endpoints for one organogram area, named by its external id, inside a mission
 * named by its internal id. All behaviour comes from the damage base controller. This class only
 * fixes the route and passes on the damage service and the repositories it needs.
 */
using MiviZo.RestApi.Controllers.Base;
using MiviZo.RestApi.Interfaces;
using DomainModel.Entitites;
using DomainServices.Interfaces.Missions;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.RestApi.Controllers;

/// <summary>
/// The mission stays an internal missionId here, while the organogram area is picked by its
/// external id, a mix unlike the other external routes.
/// </summary>
[Route("api/v{version:apiVersion}/rest-api/mission/{missionId}/organogramarea/externalid/{organogramAreaExternalId}/damage")]
[ApiController]
[ApiVersion("1.0")]
public class ExternalOrganogramDamageController : BaseDamageController
{
    /// <summary>
    /// The organogram area repository is passed on as well as the mission ones, which the
    /// organogram area controller does not supply.
    /// </summary>
    public ExternalOrganogramDamageController(IDamageRestApiService service, IRepository<OrganogramArea> organogramAreaRepository, IRepository<Mission> missionRepository, IRepository<ElsMissionTakeOverHistory> elsMissionTakeOverHistoryRepository, IMissionService missionService) : base(service, organogramAreaRepository, missionRepository, elsMissionTakeOverHistoryRepository, missionService)
    {
    }
}
