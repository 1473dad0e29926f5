/*
 * Serves the department shares of a mission addressed by its internal missionId, using only the
 * actions inherited from BaseMissionController. The constructor forwards the share service, the
 * mission and takeover-history repositories, and the mission service to the base.
 * ExternalDepartmentShareController uses the same service and contract and differs only in its
 * route.
 */
using MiviZo.RestApi.Contracts.Department;
using MiviZo.RestApi.Controllers.Base;
using MiviZo.RestApi.Interfaces;
using DomainServices.Interfaces.Missions;
using Microsoft.AspNetCore.Mvc;
using DomainModel.Entitites;
using Framework.DataAccess.DataContext.Repositories;

namespace MiviZo.RestApi.Controllers;

[Route($"api/v{{version:apiVersion}}/{RestApiConstants.RestApiPath}/mission/{{missionId}}/department-share")]
[ApiController]
[ApiVersion("1.0")]
public class DepartmentShareController : BaseMissionController<IDepartmentShareRestApiService, DepartmentShareRestApiContract>
{
    public DepartmentShareController(IDepartmentShareRestApiService service, IRepository<Mission> missionRepository, IRepository<ElsMissionTakeOverHistory> elsMissionTakeOverHistoryRepository, IMissionService missionService) 
        : base(service, missionRepository, elsMissionTakeOverHistoryRepository, missionService)
    {
    }
}
