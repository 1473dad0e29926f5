/*
 * Serves the same department-share actions as DepartmentShareController, but the mission in the
 * route is identified by missionExternalId instead of an internal id. All behaviour is inherited
 * from BaseMissionController, which receives the share service, the mission and takeover-history
 * repositories, and the mission service.
 */
using MiviZo.RestApi.Contracts.Department;
using MiviZo.RestApi.Controllers.Base;
using MiviZo.RestApi.Interfaces;
using DomainModel.Entitites;
using DomainServices.Interfaces.Missions;
using Microsoft.AspNetCore.Mvc;
using Framework.DataAccess.DataContext.Repositories;

namespace MiviZo.RestApi.Controllers;

[Route($"api/v{{version:apiVersion}}/{RestApiConstants.RestApiPath}/mission/externalid/{{missionExternalId}}/department-share")]
[ApiController]
[ApiVersion("1.0")]
public class ExternalDepartmentShareController : BaseMissionController<IDepartmentShareRestApiService, DepartmentShareRestApiContract>
{
    public ExternalDepartmentShareController(IDepartmentShareRestApiService service, IRepository<Mission> missionRepository, IRepository<ElsMissionTakeOverHistory> elsMissionTakeOverHistoryRepository, IMissionService missionService) 
        : base(service, missionRepository, elsMissionTakeOverHistoryRepository, missionService)
    {
    }
}
