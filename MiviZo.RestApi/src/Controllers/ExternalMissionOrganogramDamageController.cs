/*
 * Binds BaseDamageController's damage actions to a route where both the mission and the organogram
 * area are addressed by external id. The constructor forwards the damage service, the
 * organogram-area, mission and takeover-history repositories, and the mission service to the base.
 */
using MiviZo.RestApi.Controllers.Base;
using MiviZo.RestApi.Interfaces;
using DomainModel.Entitites;
using DomainServices.Interfaces.Missions;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.RestApi.Controllers;

[Route($"api/v{{version:apiVersion}}/{RestApiConstants.RestApiPath}/mission/externalid/{{missionExternalId}}/organogramarea/externalid/{{organogramAreaExternalId}}/damage")]
[ApiController]
[ApiVersion("1.0")]
public class ExternalMissionOrganogramDamageController : BaseDamageController
{
    public ExternalMissionOrganogramDamageController(IDamageRestApiService service, IRepository<OrganogramArea> organogramAreaRepository, IRepository<Mission> missionRepository, IRepository<ElsMissionTakeOverHistory> elsMissionTakeOverHistoryRepository, IMissionService missionService) : base(service, organogramAreaRepository, missionRepository, elsMissionTakeOverHistoryRepository, missionService)
    {
    }
}
