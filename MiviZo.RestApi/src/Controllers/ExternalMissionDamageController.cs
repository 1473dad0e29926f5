/*
 * Binds BaseDamageController's damage actions to a route where the mission is addressed by
 * external id and the organogram area by internal id. The constructor forwards the damage service,
 * the organogram-area, mission and takeover-history repositories, and the mission service
 * unchanged.
 */
using MiviZo.RestApi.Controllers.Base;
using MiviZo.RestApi.Interfaces;
using DomainModel.Entitites;
using DomainServices.Interfaces.Missions;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.RestApi.Controllers;

[Route($"api/v{{version:apiVersion}}/{RestApiConstants.RestApiPath}/mission/externalid/{{missionExternalId}}/organogramarea/{{organogramAreaId}}/damage")]
[ApiController]
[ApiVersion("1.0")]
public class ExternalMissionDamageController : BaseDamageController
{
    public ExternalMissionDamageController(IDamageRestApiService service, IRepository<OrganogramArea> organogramAreaRepository, IRepository<Mission> missionRepository, IRepository<ElsMissionTakeOverHistory> elsMissionTakeOverHistoryRepository, IMissionService missionService) : base(service, organogramAreaRepository, missionRepository, elsMissionTakeOverHistoryRepository, missionService)
    {
    }
}
