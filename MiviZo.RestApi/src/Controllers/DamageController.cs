/*
 * Binds the shared damage actions of BaseDamageController to a route that addresses both the
 * mission and the organogram area by internal id. The constructor only forwards the damage
 * service, the organogram-area, mission and takeover-history repositories, and the mission service
 * to the base.
 */
using MiviZo.RestApi.Controllers.Base;
using MiviZo.RestApi.Interfaces;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainServices.Interfaces.Missions;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.RestApi.Controllers;

[Route($"api/v{{version:apiVersion}}/{RestApiConstants.RestApiPath}/mission/{{missionId}}/organogramarea/{{organogramAreaId}}/damage")]
[ApiController]
[ApiVersion("1.0")]
public class DamageController : BaseDamageController
{
    public DamageController(IDamageRestApiService service, IRepository<OrganogramArea> organogramAreaRepository, IRepository<Mission> missionRepository, IRepository<ElsMissionTakeOverHistory> elsMissionTakeOverHistoryRepository, IMissionService missionService) : base(service, organogramAreaRepository, missionRepository, elsMissionTakeOverHistoryRepository, missionService)
    {
    }
}
