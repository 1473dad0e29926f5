/*
 * Exposes a mission's enforcement areas over HTTP under api/missions/enforcement. Each action
 * forwards its bound input to one of two injected services and wraps whatever comes back in a 200
 * response. The list and tree reads go to the querying service. The enforcement service handles
 * everything else: forms, area data, contacts, tasks, resource assignment, leaders, subsectors,
 * sorting, merging, search and map data. Every action carries a mission read, write or delete
 * permission attribute, and the tree and multi-level actions also carry a license feature
 * attribute. Apart from the two service references the controller keeps no state, so calls need no
 * particular order.
 */
using MiviZo.Attributes.Authorization;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Mission.Enforcement;
using DomainServices.Contracts.Mission.Organogram;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Interfaces.Mission.Organogram;
using DomainServices.Interfaces.Mission.Organogram.Querying;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Mission
{
    /// <summary>
    /// All routes below are appended to this prefix, and responses are declared as JSON.
    /// </summary>
    [Produces("application/json")]
    [Route("api/missions/enforcement")]
    public class EnforcementController : Controller
    {
        /// <summary>
        /// Receives every request except the plain list and tree reads, including all writes.
        /// </summary>
        private readonly IEnforcementService enforcementService;
        /// <summary>
        /// Used only by Get and GetTree.
        /// </summary>
        private readonly IEnforcementQueryingService enforcementQueryingService;

        /// <summary>
        /// Both services come from dependency injection and are stored as given, with no checks.
        /// </summary>
        public EnforcementController(IEnforcementService enforcementService, IEnforcementQueryingService enforcementQueryingService)
        {
            this.enforcementService = enforcementService;
            this.enforcementQueryingService = enforcementQueryingService;
        }

        /// <summary>
        /// List
        /// </summary>
        [HttpGet]
        [HasAnyActiveRight(PermissionRightsEnum.Mission_Read)]
        public async Task<IActionResult> Get(GetOrganogramSearchContract getOrganogramSearchContract)
        {
            // The search contract has no binding source attribute, and this class lacks
            // ApiController, so its properties are bound from request values such as the query
            // string.
            return Ok(await enforcementQueryingService.Get(getOrganogramSearchContract));
        }

        /// <summary>
        /// Tree
        /// </summary>
        [HttpGet("tree")]
        [HasAnyActiveRight(PermissionRightsEnum.Mission_Read)]
        [HasLicenseFeature("OrganogramTreeView")]
        public async Task<IActionResult> GetTree(GetOrganogramSearchContract getOrganogramSearchContract)
        {
            // Takes the same search contract as Get but asks for the tree shape, and is
            // additionally gated by the OrganogramTreeView license feature.
            return Ok(await enforcementQueryingService.GetTree(getOrganogramSearchContract));
        }

        /// <summary>
        /// Delete
        /// </summary>
        [HttpDelete("{id:Guid}")]
        [HasAnyActiveRight(PermissionRightsEnum.Mission_Delete)]
        public async Task<IActionResult> Delete(Guid id)
        {
            // The Guid route constraint means a non-GUID id matches no route. The second argument
            // is always false here, so callers of this endpoint cannot choose it.
            return Ok(await enforcementService.Delete(id, false));
        }

        /// <summary>
        /// Tree search
        /// </summary>
        [HttpGet("tree/search")]
        [HasAnyActiveRight(PermissionRightsEnum.Mission_Read)]
        [HasLicenseFeature("OrganogramTreeView")]
        public async Task<IActionResult> SearchTree(Guid? parentId, string query)
        {
            // This is identical to Search except that the third constructor argument is true, not
            // false. parentId may be null when the query string omits it.
            SearchOrganogramInputContract searchOrganogramInputContract = new SearchOrganogramInputContract(parentId, query, true);
            return Ok(await enforcementService.SearchOrganogramAreas(searchOrganogramInputContract));
        }

        /// <summary>
        /// Form
        /// </summary>
        [HttpGet("form/{id:Guid?}")]
        [HasAnyActiveRight(PermissionRightsEnum.Mission_Read)]
        public async Task<IActionResult> GetForm(Guid? id, [FromQuery] OrganogramAreaTypeEnum? organogramAreaType)
        {
            // Because the route segment is optional, both form and form/{guid} reach this action;
            // a missing id or area type is passed on as null.
            return Ok(await enforcementService.GetForm(id, organogramAreaType));
        }

        /// <summary>
        /// Data
        /// </summary>
        [HttpGet("data/{id:Guid}")]
        [HasAnyActiveRight(PermissionRightsEnum.Mission_Read)]
        public async Task<IActionResult> GetData(Guid id)
        {
            // Unlike GetForm, an id is required here.
            return Ok(await enforcementService.GetData(id));
        }

        /// <summary>
        /// Update Area Data
        /// </summary>
        [HttpPatch("data/{id:Guid}")]
        [HasAnyActiveRight(PermissionRightsEnum.Mission_Write)]
        public async Task<IActionResult> UpdateData(Guid id, [FromBody] EditOrganogramDataContract editOrganogramDataContract)
        {
            // This is a partial update by PATCH; whatever EditData returns is sent back as the
            // body.
            return Ok(await enforcementService.EditData(id, editOrganogramDataContract));
        }

        /// <summary>
        /// Add
        /// </summary>
        [HttpPost]
        [HasAnyActiveRight(PermissionRightsEnum.Mission_Write)]
        public async Task<IActionResult> Post([FromBody] AddEditEnforcementAreaContract addEditOrganogramItemContract)
        {
            // Post and Put accept the same contract type and differ only in calling Add or Edit.
            return Ok(await enforcementService.Add(addEditOrganogramItemContract));
        }

        /// <summary>
        /// Edit
        /// </summary>
        [HttpPut]
        [HasAnyActiveRight(PermissionRightsEnum.Mission_Write)]
        public async Task<IActionResult> Put([FromBody] AddEditEnforcementAreaContract addEditOrganogramItemContract)
        {
            // Edit is always called with null and true as its extra arguments, so this endpoint
            // exposes no way to vary them.
            return Ok(await enforcementService.Edit(addEditOrganogramItemContract, null, true));
        }

        /// <summary>
        /// GetForMap
        /// </summary>
        [HttpGet("contacts")]
        [HasAnyActiveRight(PermissionRightsEnum.Mission_Read)]
        public async Task<IActionResult> GetAsync(Guid missionId, Guid? areaId)
        {
            // missionId and the optional areaId come from the query string; areaId is forwarded as
            // null when absent.
            return Ok(await enforcementService.GetEnforcementContacts(missionId, areaId));
        }

        /// <summary>
        /// Many
        /// </summary>
        [HttpPost("contacts")]
        [HasAnyActiveRight(PermissionRightsEnum.Mission_Write)]
        public async Task<IActionResult> AddMany([FromBody] AddEnforcementContactsContract addEnforcementContactContract)
        {
            // The call is awaited before Ok, so an exception from the service propagates instead
            // of a success response being sent.
            await enforcementService.AddEnforcementContacts(addEnforcementContactContract);

            // The service gives nothing to relay, so the response is an empty 200.
            return Ok();
        }

        /// <summary>
        /// Sort
        /// </summary>
        [HttpPost("sort")]
        [HasAnyActiveRight(PermissionRightsEnum.Mission_Write)]
        public async Task<ActionResult<SortSectorsResultContract>> Sort([FromBody] SortContract sortContract)
        {
            // The declared ActionResult type records the response shape that Ok wraps.
            var results = await enforcementService.SortAsync(sortContract);

            return Ok(results);
        }

        /// <summary>
        /// Many
        /// </summary>
        [HttpPut("contacts")]
        [HasAnyActiveRight(PermissionRightsEnum.Mission_Write)]
        public async Task<IActionResult> UpdateMany([FromBody] UpdateEnforcementContactsContract updateEnforcementContactsContract)
        {
            // Uses the same route as AddMany, and the HTTP verb alone selects between add, update
            // and delete.
            await enforcementService.UpdateEnforcementContacts(updateEnforcementContactsContract);

            return Ok();
        }

        /// <summary>
        /// Many
        /// </summary>
        [HttpDelete("contacts")]
        [HasAnyActiveRight(PermissionRightsEnum.Mission_Delete)]
        public async Task<IActionResult> DeleteMany([FromBody] DeleteEnforcementContactsContract deleteEnforcementContactsContract)
        {
            // The contacts to remove are read from the body of a DELETE request, so clients must
            // send a body with this verb.
            await enforcementService.RemoveEnforcementContacts(deleteEnforcementContactsContract);

            return Ok();
        }

        /// <summary>
        /// GetForm
        /// </summary>
        [HttpGet("contacts/form")]
        [HasAnyActiveRight(PermissionRightsEnum.Mission_Read)]
        public async Task<IActionResult> GetForm()
        {
            // This is a separate overload from the area GetForm; the two are told apart by their
            // routes, not by their parameters.
            return Ok(await enforcementService.GetFormEnforcementContact());
        }

        /// <summary>
        /// Tasks are nested under an enforcement area, and the area id comes from the route rather
        /// than the body.
        /// </summary>
        [HttpPost("{enforcementAreaId:Guid}/tasks")]
        [HasAnyActiveRight(PermissionRightsEnum.Mission_Write)]
        public async Task<IActionResult> AddTask(Guid enforcementAreaId, [FromBody] AddEnforcementTaskContract addEnforcementTaskContract)
        {
            await enforcementService.AddEnforcementTask(enforcementAreaId, addEnforcementTaskContract);

            return Ok();
        }

        /// <summary>
        /// Update reuses the add contract for the task fields; both ids come from the route.
        /// </summary>
        [HttpPut("{enforcementAreaId:Guid}/tasks/{taskId:Guid}")]
        [HasAnyActiveRight(PermissionRightsEnum.Mission_Write)]
        public async Task<IActionResult> UpdateTask(Guid enforcementAreaId, Guid taskId, [FromBody] AddEnforcementTaskContract addEnforcementTaskContract)
        {
            await enforcementService.UpdateEnforcementTask(enforcementAreaId, taskId, addEnforcementTaskContract);

            return Ok();
        }

        [HttpDelete("{enforcementAreaId:Guid}/tasks/{taskId:Guid}")]
        [HasAnyActiveRight(PermissionRightsEnum.Mission_Delete)]
        public async Task<IActionResult> DeleteTask(Guid enforcementAreaId, Guid taskId)
        {
            // The task is identified by both the area id and its own id.
            await enforcementService.DeleteEnforcementTask(enforcementAreaId, taskId);

            return Ok();
        }

        [HttpGet("{enforcementAreaId:Guid}/tasks")]
        [HasAnyActiveRight(PermissionRightsEnum.Mission_Read)]
        public async Task<IActionResult> GetTaskForEnforcementAreaId(Guid enforcementAreaId, Guid taskId)
        {
            // Only the area id is forwarded, so the result is the area's task list.
            return Ok(await enforcementService.GetEnforcementTasks(enforcementAreaId));
        }

        /// <summary>
        /// GetAvailableResourcesAsync
        /// </summary>
        [HttpGet("{id:Guid}/available-resources")]
        [HasAnyActiveRight(PermissionRightsEnum.Mission_Read)]
        public async Task<IActionResult> GetAvailableResourcesAsync(Guid id, GetResourceListSearchContract resourcesSearchContract)
        {
            // The resource search contract is bound from request values, like the other
            // unattributed complex parameters here.
            return Ok(await enforcementService.GetOrganogramAvailableResourcesForOrganogramArea(id, resourcesSearchContract));
        }

        /// <summary>
        /// GetAssignedResources
        /// </summary>
        [HttpGet("{id:Guid}/resources")]
        [HasAnyActiveRight(PermissionRightsEnum.Mission_Read)]
        public async Task<IActionResult> GetAssignedResources(Guid id)
        {
            // Returns the resources already attached to the area, as opposed to the available ones
            // above.
            return Ok(await enforcementService.GetResourcesAssignedToOrganogramItem(id));
        }

        /// <summary>
        /// AssignResource
        /// </summary>
        [HttpPost("{id:Guid}/resources")]
        [HasAnyActiveRight(PermissionRightsEnum.Mission_Write)]
        public async Task<IActionResult> AssignResourceToOrganogramArea(Guid id, [FromBody] AssignResourceToOrganogramContract assignResourceToOrganogramContract)
        {
            // Of the request body, only ResourceId is forwarded to the service.
            return Ok(await enforcementService.AssignResourceToOrganogramItem(id, assignResourceToOrganogramContract.ResourceId));
        }

        /// <summary>
        /// UnassignResource
        /// </summary>
        [HttpDelete("{id:Guid}/resources")]
        [HasAnyActiveRight(PermissionRightsEnum.Mission_Write)]
        public async Task<IActionResult> UnassignResourceFromOrganogramArea(Guid id, [FromBody] AssignResourceToOrganogramContract assignResourceToOrganogramContract)
        {
            // Unassigning is gated by the write right, not the delete right, and reads its
            // contract from a DELETE body.
            return Ok(await enforcementService.UnassignResourceFromOrganogramItem(id, assignResourceToOrganogramContract.ResourceId));
        }

        /// <summary>
        /// UpdateOrganogramAreaLeader
        /// </summary>
        [HttpPut("{id:Guid}/leader")]
        [HasAnyActiveRight(PermissionRightsEnum.Mission_Write)]
        public async Task<IActionResult> UpdateOrganogramAreaLeader(Guid id, [FromBody] UpdateOrganogramLeaderContract updateOrganogramStatusContract)
        {
            // Only ResourceId from the body is used; the other two service arguments are fixed
            // values that callers cannot set.
            return Ok(await enforcementService.UpdateOrganogramAreaLeader(id, updateOrganogramStatusContract.ResourceId, null, ""));
        }

        /// <summary>
        /// Subsector
        /// </summary>
        [HttpPost("subsector")]
        [HasAnyActiveRight(PermissionRightsEnum.Mission_Write)]
        [HasLicenseFeature("OrganogramMultiLevel")]
        public async Task<ActionResult<AddSubsectorResultContract>> Subsector([FromBody] AddSubsectorContract addSubsectorContract)
        {
            // Requires the OrganogramMultiLevel license feature in addition to the write right.
            var results = await enforcementService.AddSubsector(addSubsectorContract);
            return Ok(results);
        }

        /// <summary>
        /// AddLeaderSector
        /// </summary>
        [HttpPost("leaderSector")]
        [HasAnyActiveRight(PermissionRightsEnum.Mission_Write)]
        [HasLicenseFeature("OrganogramMultiLevel")]
        public async Task<ActionResult<AddOperationResultContract>> AddLeaderSector([FromBody] AddLeaderSectorOrganogramAreaContract getOrganogramSearchContract)
        {
           // This route and tree/leaderSector call the same service method with the same contract,
           // so they behave identically.
           var result = await enforcementService.AddLeaderSector(getOrganogramSearchContract);
            return Ok(result);
        }

        /// <summary>
        /// AddTreeLeaderSector
        /// </summary>
        [HttpPost("tree/leaderSector")]
        [HasAnyActiveRight(PermissionRightsEnum.Mission_Write)]
        [HasLicenseFeature("OrganogramMultiLevel")]
        public async Task<ActionResult<AddOperationResultContract>> AddTreeLeaderSector([FromBody] AddLeaderSectorOrganogramAreaContract getOrganogramSearchContract)
        {
            // This duplicates AddLeaderSector under the tree path, with the same gates and the
            // same service call.
            var result = await enforcementService.AddLeaderSector(getOrganogramSearchContract);
            return Ok(result);
        }

        /// <summary>
        /// Substaging
        /// </summary>
        [HttpPost("substaging")]
        [HasAnyActiveRight(PermissionRightsEnum.Mission_Write)]
        [HasLicenseFeature("OrganogramMultiLevel")]
        public async Task<ActionResult<AddSubsectorResultContract>> Subsector([FromBody] AddSubstagingContract addSubstagingContract)
        {
            // This method shares the name Subsector with the subsector action, which C# allows
            // because the parameter types differ; routing picks it by the substaging template. It
            // still returns the subsector result type.
            var results = await enforcementService.AddSubstaging(addSubstagingContract);
            return Ok(results);
        }

        /// <summary>
        /// Search
        /// </summary>
        [HttpGet("search")]
        [HasAnyActiveRight(PermissionRightsEnum.Mission_Read)]
        public async Task<IActionResult> Search(Guid? parentId, string query)
        {
            // The third argument is false here, while the tree search passes true; this route also
            // needs no tree license feature.
            var searchOrganogramInputContract = new SearchOrganogramInputContract(parentId, query, false);
            return Ok(await enforcementService.SearchOrganogramAreas(searchOrganogramInputContract));
        }

        /// <summary>
        /// Merge
        /// </summary>
        [HttpPost("merge")]
        [HasAnyActiveRight(PermissionRightsEnum.Mission_Write)]
        public async Task<ActionResult<MergeSectorsResultContract>> Merge([FromBody] MergeContract mergeContract)
        {
            // The merge request and its result contract pass straight through.
            var results = await enforcementService.Merge(mergeContract);
            return Ok(results);
        }

        /// <summary>
        /// InformationAuthor
        /// </summary>
        [HttpPut("information-author")]
        [HasAnyActiveRight(PermissionRightsEnum.Mission_Write)]
        public async Task<IActionResult> InformationAuthor([FromBody] UpdateInformationAuthorContract updateInformationAuthorContract)
        {
            // Whatever the service returns from the author update is sent back as the response
            // body.
            return Ok(await enforcementService.UpdateInformationAuthor(updateInformationAuthorContract));
        }

        /// <summary>
        /// PoliceReference
        /// </summary>
        [HttpPut("information-reference")]
        [HasAnyActiveRight(PermissionRightsEnum.Mission_Write)]
        public async Task<IActionResult> PoliceReference([FromBody] UpdateInformationReferenceContract updateInformationReferenceContract)
        {
            // Despite the method name, the route is information-reference and the service call is
            // UpdateInformationReference.
            return Ok(await enforcementService.UpdateInformationReference(updateInformationReferenceContract));
        }

        /// <summary>
        /// SendStructureChangeMessage
        /// </summary>
        [HttpPost("structure-change-message")]
        [HasAnyActiveRight(PermissionRightsEnum.Mission_Write)]
        public async Task<IActionResult> SendStructureChangeMessage([FromBody] SendStructureChangeMessageContract contract)
        {
            // Awaited before Ok, so a failure to send surfaces as an error rather than an empty
            // 200.
            await enforcementService.SendStructureChangeMessage(contract);
            return Ok();
        }

        /// <summary>
        /// GetForMap
        /// </summary>
        [HttpGet("for-map")]
        [HasAnyActiveRight(PermissionRightsEnum.Mission_Read)]
        public async Task<IActionResult> GetForMap([FromQuery] Guid missionId, [FromQuery] string phrase)
        {
            // phrase comes from the query string and is passed on unchanged, including when it is
            // absent.
            return Ok(await enforcementService.GetEnforcementsForMap(missionId, phrase));
        }

        /// <summary>
        /// GetForMap
        /// </summary>
        [HttpGet("for-map-single")]
        [HasAnyActiveRight(PermissionRightsEnum.Mission_Read)]
        public async Task<IActionResult> GetForMap([FromQuery] Guid missionId, [FromQuery] Guid organogramAreaId)
        {
            // This overload of GetForMap is reached only through for-map-single and takes a
            // specific area id in place of a phrase.
            return Ok(await enforcementService.GetEnforcementForMap(missionId,organogramAreaId));
        }
    }
}
