/*
 * Routes mission HTTP requests under api/missions to IMissionService, IElsMissionService and
 * ICrmService, returning each service result as a 200 response. There is no class-level
 * authorization attribute here; rights are declared per action, and several actions carry none.
 * ILicenseManager is consulted only in Open and ReselectRoles, where a multi-role request is
 * refused with LicenseFeatureIsDisabledException("MultiRole") when the license has the SingleRole
 * feature. Many operations come as pairs: one takes a route id, the other a ListIdsContract. Bulk
 * delete can also hand off to the ELS service.
 */
using MiviZo.Attributes.Authorization;
using Common.Enums.EntityEnums;
using Contracts.LogisticModule;
using Contracts.Material;
using Contracts.Missions;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Missions;
using DomainServices.Contracts.Synchronization.Mission;
using DomainServices.Interfaces.Mission;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Security.Licenses;
using Enums.PagedSort;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System.Threading.Tasks;
using Common.Exceptions;

namespace MiviZo.Controllers.Missions
{
    [Route("api/missions")]
    [Produces("application/json")]
    public class MissionsController : Controller
    {
        private readonly ICrmService crmService;
        private readonly IMissionService missionService;
        private readonly IElsMissionService elsMissionService;
        private readonly ILicenseManager licenseManager;

        public MissionsController(ICrmService crmService, IMissionService missionService, IElsMissionService elsMissionService, ILicenseManager licenseManager)
        {
            this.crmService = crmService;
            this.missionService = missionService;
            this.elsMissionService = elsMissionService;
            this.licenseManager = licenseManager;
        }

        /// <summary>
        /// List and ElsList call the same GetList. The false flag here and the true flag in ElsList
        /// are the only difference in the call.
        /// </summary>
        [HttpPost("list")]
        [HasAnyRight(PermissionRightsEnum.Mission_Read)]
        public async Task<IActionResult> List([FromBody] GetMissionSearchContract missionSearchContract)
            => Ok(await missionService.GetList(missionSearchContract, false));

        /// <summary>
        /// Only MissionId from the query-bound contract is passed to the CRM service. No right
        /// attribute is declared.
        /// </summary>
        [HttpGet("active-roles-rolesBar")]
        public async Task<IActionResult> GetActiveRolesForRolesBar([FromQuery] DomainServices.Contracts.Mission.Crm.CrmActiveRolesListGetContract getListContract)
        => Ok(await crmService.GetMissionActiveRoles(getListContract.MissionId));

        [HttpPost("list/heat-map")]
        [HasAnyRight(PermissionRightsEnum.Mission_Read)]
        public async Task<ActionResult> ListHeatMap([FromBody] GetMissionSearchContract missionSearchContract) =>
            Ok(await missionService.GetListForHeatMap(missionSearchContract, false));

        /// <summary>
        /// Requires both the Els_Read right and the "Els" license feature attribute, in addition to
        /// the true flag passed to GetList.
        /// </summary>
        [HttpPost("els-list")]
        [HasAnyRight(PermissionRightsEnum.Els_Read)]
        [HasLicenseFeature("Els")]
        public async Task<IActionResult> ElsList([FromBody] GetMissionSearchContract missionSearchContract)
            => Ok(await missionService.GetList(missionSearchContract, true));

        /// <summary>
        /// Two actions share the name GetListForCockpit and are told apart by route. This one
        /// returns a paged, sorted list. Both return the contract directly instead of an
        /// IActionResult, which still yields a 200 with the serialized body.
        /// </summary>
        [HttpPost("station-cockpit-list")]
        [HasAnyRight(PermissionRightsEnum.Mission_Write)]
        public async Task<PagedContract<StationCockpitMissionContract, MissionOrderOptions>> GetListForCockpit([FromBody] PagedSortContract<MissionOrderOptions> pagedSortContract)
        => await missionService.GetStationCockpitList(pagedSortContract);

        /// <summary>
        /// Returns cockpit entries for the listed mission ids only, with no paging.
        /// </summary>
        [HttpPost("station-cockpit-list/details")]
        [HasAnyRight(PermissionRightsEnum.Mission_Write)]
        public async Task<List<StationCockpitMissionContract>> GetListForCockpit([FromBody] List<Guid> missionIds)
            => await missionService.GetStationCockpitListDetails(missionIds);

        [HttpPost("list-for-switch")]
        [HasAnyRight(PermissionRightsEnum.Mission_Read)]
        public async Task<IActionResult> ListForSwitch([FromBody] ListIdsContract idsContract)
            => Ok(await missionService.GetListForSwitch(idsContract));

        [HttpGet("filters")]
        [HasAnyRight(PermissionRightsEnum.Mission_Read)]
        public async Task<IActionResult> Filters() 
            => Ok(await missionService.GetFilters());

        [HttpGet("els-filters")]
        [HasAnyRight(PermissionRightsEnum.Els_Read)]
        [HasLicenseFeature("Els")]
        public async Task<IActionResult> ElsFilters()
            => Ok(await missionService.GetElsFilters());

        /// <summary>
        /// GetForm and GetMultipleForm take no input and declare no right, so any caller that
        /// reaches the controller can fetch them.
        /// </summary>
        [HttpGet("form")]
        public async Task<ActionResult<GetMissionFormContract>> GetForm()
        {
            var result = await missionService.GetForm();
            return Ok(result);
        }

        [HttpGet("multiple-form")]
        public async Task<ActionResult<GetMultipleMissionFormContract>> GetMultipleForm()
        {
            var result = await missionService.GetMultipleForm();
            return Ok(result);
        }

        [HttpGet("{missionId:Guid}/roles")]
        public async Task<IActionResult> GetRoles(Guid missionId) 
            => Ok(await missionService.GetActiveRoleListForMission(missionId));

        [HttpPost("information-and-resources")]
        public async Task<IActionResult> GetInformationAndResources([FromBody] GetInformationAndResourcesFilterContract filter)
            => Ok(await missionService.GetInformationAndResources(filter));

        /// <summary>
        /// isMultiMission defaults to true when the query string omits it.
        /// </summary>
        [HttpPost("related-resources")]
        public async Task<IActionResult> GetRelatedResources([FromBody] DomainServices.Contracts.Mission.Resources.GetResourceSearchContract resourceSearchContract, [FromQuery] bool isMultiMission = true) =>
            Ok(await missionService.GetRelatedResources(resourceSearchContract, isMultiMission));

        [HasAnyRight(PermissionRightsEnum.Mission_Read)]
        [HttpGet("{id:Guid}")]
        public async Task<IActionResult> GetById(Guid id) => Ok(await missionService.Get(id));

        /// <summary>
        /// The bulk lock uses the same "lock" segment as the single lock at "{id}/lock". The route
        /// id suffix is what separates them.
        /// </summary>
        [HasAnyRight(PermissionRightsEnum.Mission_Lock)]
        [HttpPost("lock")]
        public async Task<IActionResult> Lock(ListIdsContract ids) => Ok(await missionService.LockMany(ids));

        /// <summary>
        /// The single and bulk Unlock overloads share a name. Their routes, "{id}/unlock" and
        /// "unlock", decide which one handles a request.
        /// </summary>
        [HasAnyRight(PermissionRightsEnum.Mission_Unlock)]
        [HttpPost("{id:Guid}/unlock")]
        public async Task<IActionResult> Unlock(Guid id) => Ok(await missionService.UnlockSingle(id));

        [HasAnyRight(PermissionRightsEnum.Mission_Unlock)]
        [HttpPost("unlock")]
        public async Task<IActionResult> Unlock(ListIdsContract ids) => Ok(await missionService.UnlockMany(ids));

        /// <summary>
        /// Update also calls Add, after setting Id from the route, so Add serves both creating and
        /// editing a mission.
        /// </summary>
        [HasAnyRight(PermissionRightsEnum.Mission_Write)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] AddEditMissionContract addEditMissionContract)
            => Ok(await missionService.Add(addEditMissionContract));

        /// <summary>
        /// Creates a provisional empty mission for multi-mission entry.
        /// DeleteProvisionalEmptyMission removes such missions and needs the same Mission_Write
        /// right, not Mission_Delete.
        /// </summary>
        [HasAnyRight(PermissionRightsEnum.Mission_Write)]
        [HttpPost("multi-mission")]
        public async Task<IActionResult> AddProvisionalEmptyMissionForMultiMission()
            => Ok(await missionService.AddEmptyMissionForMultiMission());

        [HasAnyRight(PermissionRightsEnum.Mission_Write)]
        [HttpPost("multiple")]
        public async Task<IActionResult> AddMultipleMission([FromBody] AddEditMultipleMissionContract addEditMissionContract)
            => Ok(await missionService.AddMultiple(addEditMissionContract));

        [HttpPost("open")]
        [HasAnyRight(PermissionRightsEnum.Mission_Read)]
        public async Task<IActionResult> Post([FromBody] MiviZo.Infrastructure.UserSession.Contracts.OpenMissionContract openMissionContract)
        {
            // The license is fetched on every open, but it is only checked when IsMultiRole is
            // true. Example: IsMultiRole true with SingleRole true throws. IsMultiRole false opens
            // normally whatever the license says.
            var license = await licenseManager.GetLicense();
            if (openMissionContract.IsMultiRole && license.Features.SingleRole)
            {
                throw new LicenseFeatureIsDisabledException("MultiRole");
            }

            return Ok(await missionService.Open(openMissionContract));
        }

        /// <summary>
        /// Switch, Exit, CanOpen, UpdateDepartments and the undelete actions declare no right
        /// attribute.
        /// </summary>
        [HttpPost("{id:Guid}/switch")]
        public async Task<IActionResult> Switch(Guid id)
            => Ok(await missionService.Switch(id));

        [HttpPost("{id:Guid}/exit")]
        public async Task<IActionResult> Exit(Guid id)
        => Ok(await missionService.Exit(id));

        [HasAnyRight(PermissionRightsEnum.Mission_Write)]
        [HttpPut("{id:Guid}")]
        public async Task<IActionResult> Update(Guid id, [FromBody] AddEditMissionContract addEditMissionContract)
        {
            // The route id overwrites any Id in the body, so the mission named in the URL is the
            // one saved.
            addEditMissionContract.Id = id;

            return Ok(await missionService.Add(addEditMissionContract));
        }

        [HasAnyRight(PermissionRightsEnum.Mission_Delete)]
        [HttpDelete("{id:Guid}")]
        public async Task<IActionResult> Delete(Guid id)
            => Ok(await missionService.DeleteSingle(id));

        [HasAnyRight(PermissionRightsEnum.Mission_Delete)]
        [HttpDelete]
        public async Task<IActionResult> Delete([FromBody] ListIdsContract ids)
        {
            // IsEls on the id list decides which service performs the bulk delete. Single-id
            // Delete always uses the regular mission service.
            if (ids.IsEls)
            {
                return Ok(await elsMissionService.DeleteMany(ids));
            }

            return Ok(await missionService.DeleteMany(ids));
        }

        [HasAnyRight(PermissionRightsEnum.Mission_Write)]
        [HttpDelete("multi-mission")]
        public async Task<IActionResult> DeleteProvisionalEmptyMission([FromBody] ListIdsContract ids)
        => Ok(await missionService.PermaDeleteMultipleMissionsForMultiMission(ids));

        [HttpPost("{id:Guid}/undelete")]
        public async Task<IActionResult> Undelete(Guid id)
            => Ok(await missionService.UndeleteSingle(id));

        /// <summary>
        /// Only the Hours value of the contract is forwarded. Which missions are removed is decided
        /// entirely by the service.
        /// </summary>
        [HasAnyRight(PermissionRightsEnum.Mission_Delete)]
        [HttpPost("permadelete")]
        public async Task<IActionResult> PermaDeleteMultiple([FromBody] MissionPermaDeleteContract contract)
           => Ok(await missionService.PermanentlyDeleteMissions(contract.Hours));

        /// <summary>
        /// Permanently deletes the listed missions, passing true as the service's second argument.
        /// </summary>
        [HasAnyRight(PermissionRightsEnum.Mission_Delete)]
        [HttpPost("permadelete-many")]
        public async Task<IActionResult> PermaDeleteMany([FromBody] ListIdsContract missionIds)
           => Ok(await missionService.PermanentlyDeleteMany(missionIds, true));

        [HttpPost("undelete")]
        public async Task<IActionResult> Undelete([FromBody] ListIdsContract undeleteMissionContract)
            => Ok(await missionService.UndeleteMany(undeleteMissionContract));

        [HasAnyRight(PermissionRightsEnum.Mission_Lock)]
        [HttpPost("{id:Guid}/lock")]
        public async Task<IActionResult> Lock(Guid id)
            => Ok(await missionService.LockSingle(id));

        [HttpGet("can-open/{missionId:Guid}")]
        public async Task<IActionResult> CanOpen(Guid missionId)
                => Ok(await missionService.CanOpenMission(missionId));

        /// <summary>
        /// Takes no body. The service assigns the mission using the current user, according to its
        /// name.
        /// </summary>
        [HttpPut("update-departments/{missionId:Guid}")]
        public async Task<IActionResult> UpdateDepartments(Guid missionId)
        => Ok(await missionService.AssignMissionToCurrentUserDepartment(missionId));

        [HttpPost("reselect-roles")]
        public async Task<IActionResult> ReselectRoles([FromBody] ReselectRolesContract reselectRolesContract)
        {
            // Unlike Open, the license is only fetched when a multi-role reselection is requested.
            if (reselectRolesContract.IsMultiRole)
            {
                var license = await licenseManager.GetLicense();
                if (license.Features.SingleRole)
                {
                    throw new LicenseFeatureIsDisabledException("MultiRole");
                }
            }

            return Ok(await missionService.ReselectRoles(reselectRolesContract));

        }

        /// <summary>
        /// EmptyBodyBehavior.Allow lets this request arrive with no body, in which case contract is
        /// null. The null-conditional then passes a null ElsMissionType, and the third argument is
        /// always null.
        /// </summary>
        [HttpPost("els-takeover/{elsMissionId:Guid}")]
        [HasAnyRight(PermissionRightsEnum.Els_Read)]
        public async Task<IActionResult> ElsTakeover(Guid elsMissionId, [FromBody(EmptyBodyBehavior = Microsoft.AspNetCore.Mvc.ModelBinding.EmptyBodyBehavior.Allow)] ElsTakeoverSingleInputContract? contract) =>
            Ok(await elsMissionService.Takeover(elsMissionId, contract?.ElsMissionType, null));

        /// <summary>
        /// count is bound from the route with an int constraint, so a non-numeric segment does not
        /// match this action.
        /// </summary>
        [HttpGet("state-history/{id:Guid}/{count:int}")]
        public async Task<IActionResult> GetMissionStateHistory(Guid id, int count) => Ok(await missionService.GetMissionStateHistory(id, count));

        /// <summary>
        /// Bulk takeover passes the whole input contract and null as the second argument. The
        /// single takeover passes its values separately.
        /// </summary>
        [HttpPost("els-takeover")]
        [HasAnyRight(PermissionRightsEnum.Els_Read)]
        public async Task<IActionResult> ElsTakeover([FromBody] ElsTakeoverInputContract contract) =>
            Ok(await elsMissionService.TakeoverMany(contract, null));

        /// <summary>
        /// Rejection is gated by the same Els_Read right as takeover.
        /// </summary>
        [HttpPost("els-decline")]
        [HasAnyRight(PermissionRightsEnum.Els_Read)]
        public async Task<IActionResult> ElsDecline([FromBody] ElsMissionRejectContract rejectContract) =>
            Ok(await elsMissionService.DeclineEls(rejectContract));
    }
}
