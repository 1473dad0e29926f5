/*
 * Serves the mission resource groups of a mission addressed by missionExternalId, using only the
 * actions inherited from BaseMissionController. The constructor forwards the resource-group
 * service, the mission and takeover-history repositories, and the mission service to the base, and
 * no actions are defined here.
 */
using MiviZo.RestApi.Contracts.MissionResource;
using MiviZo.RestApi.Controllers.Base;
using MiviZo.RestApi.Interfaces;
using DomainModel.Entitites;
using DomainServices.Interfaces.Missions;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.RestApi.Controllers;

[Route($"api/v{{version:apiVersion}}/{RestApiConstants.RestApiPath}/mission/externalid/{{missionExternalId}}/mission-resource-group")]
[ApiController]
[ApiVersion("1.0")]
public class ExternalMissionResourceGroupController : BaseMissionController<IMissionResourceGroupRestApiService, MissionResourceGroupRestApiContract>
{
    public ExternalMissionResourceGroupController(IMissionResourceGroupRestApiService service, 
        IRepository<Mission> missionRepository, IRepository<ElsMissionTakeOverHistory> 
            elsMissionTakeOverHistoryRepository, IMissionService missionService) 
        : base(service, missionRepository, elsMissionTakeOverHistoryRepository, missionService)
    {

    }
}
