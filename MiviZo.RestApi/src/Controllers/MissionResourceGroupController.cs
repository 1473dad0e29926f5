/*
 * Exposes the resource groups of one mission under mission/{missionId}/mission-resource-group
 * through a generic mission base controller typed with the group service and contract.
 */
using MiviZo.RestApi.Contracts.MissionResource;
using MiviZo.RestApi.Controllers.Base;
using MiviZo.RestApi.Interfaces;
using DomainModel.Entitites;
using DomainServices.Interfaces.Missions;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.RestApi.Controllers
{
    /// <summary>
    /// Mission group Resource API.
    /// </summary>
    [ApiController]
    [ApiVersion("1.0")]
    [Route("api/v{version:apiVersion}/rest-api/mission/{missionId}/mission-resource-group")]
    public class MissionResourceGroupController: BaseMissionController<IMissionResourceGroupRestApiService, MissionResourceGroupRestApiContract>
    {
        /// <summary>
        /// All four dependencies are handed to the base unchanged; this class keeps no fields of
        /// its own.
        /// </summary>
        public MissionResourceGroupController(IMissionResourceGroupRestApiService service,
            IRepository<Mission> missionRepository,
            IRepository<ElsMissionTakeOverHistory> elsMissionTakeOverHistoryRepository,
            IMissionService missionService) : base(service, missionRepository, elsMissionTakeOverHistoryRepository, missionService) { }
    }
}
