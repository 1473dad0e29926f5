/*
 * Exposes organogram areas of a mission over HTTP under api/missions/organogram, with each action
 * passing its route, query or body input to one of two injected services and returning the awaited
 * result wrapped in a 200 OK. Only the list and tree reads go to the querying service; writes,
 * deletes, forms, resources, searches and map lookups go to the standard service. Access is gated
 * twice: the class-level Organogram license feature sits over every action, and each action also
 * demands a read, write or delete right. Some actions add a further license feature. The
 * controller keeps no state beyond the two services set in the constructor.
 */
using MiviZo.Attributes.Authorization;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Mission.Organogram;
using DomainServices.Interfaces.Mission.Organogram;
using DomainServices.Interfaces.Mission.Organogram.Querying;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Mission;

[Produces("application/json")]
[Route("api/missions/organogram")]
[HasLicenseFeature("Organogram")]
public class OrganogramController : Controller
{
    private readonly IOrganogramStandardService organogramStandardService;
    /// <summary>
    /// Used only by Get and GetTree; every other action goes through organogramStandardService.
    /// </summary>
    private readonly IOrganogramQueryingService organogramQueryingService;

    public OrganogramController(IOrganogramStandardService organogramStandardService, IOrganogramQueryingService organogramQueryingService)
    {
        this.organogramStandardService = organogramStandardService;
        this.organogramQueryingService = organogramQueryingService;
    }

    /// <summary>
    /// Lists areas matching the search contract; with no [FromBody], the contract is bound from
    /// request values such as the query string.
    /// </summary>
    [HttpGet]
    [HasAnyActiveRight(PermissionRightsEnum.Organogram_Read)]
    public async Task<IActionResult> Get(GetOrganogramSearchContract getOrganogramSearchContract)
    {
        return Ok(await organogramQueryingService.Get(getOrganogramSearchContract));
    }

    /// <summary>
    /// Same search contract as Get, but the result is shaped as a tree and the action also carries
    /// the OrganogramTreeView license feature.
    /// </summary>
    [HttpGet("tree")]
    [HasAnyActiveRight(PermissionRightsEnum.Organogram_Read)]
    [HasLicenseFeature("OrganogramTreeView")]
    public async Task<IActionResult> GetTree(GetOrganogramSearchContract getOrganogramSearchContract)
    {
        return Ok(await organogramQueryingService.GetTree(getOrganogramSearchContract));
    }


    /// <summary>
    /// The Guid constraint keeps a non-Guid segment from matching this route;
    /// deleteChildMissionForMissionArea is false when the query omits it and is passed through
    /// unchanged.
    /// </summary>
    [HttpDelete("{id:Guid}")]
    [HasAnyActiveRight(PermissionRightsEnum.Organogram_Delete)]
    public async Task<IActionResult> Delete(Guid id, [FromQuery] bool deleteChildMissionForMissionArea = false)
    {
        return Ok(await organogramStandardService.Delete(id, deleteChildMissionForMissionArea));
    }

    /// <summary>
    /// The id segment is optional, so a bare form/ request arrives here with id null;
    /// organogramAreaType is also nullable and comes from the query.
    /// </summary>
    [HttpGet("form/{id:Guid?}")]
    [HasAnyActiveRight(PermissionRightsEnum.Organogram_Read)]
    public async Task<IActionResult> GetForm(Guid? id, [FromQuery] OrganogramAreaTypeEnum? organogramAreaType)
    {
        return Ok(await organogramStandardService.GetForm(id, organogramAreaType));
    }

    /// <summary>
    /// Returns the data of one area, read through the same service call that the map/data route
    /// uses.
    /// </summary>
    [HttpGet("data/{id:Guid}")]
    [HasAnyActiveRight(PermissionRightsEnum.Organogram_Read)]
    public async Task<IActionResult> GetData(Guid id)
    {
        return Ok(await organogramStandardService.GetData(id));
    }

    /// <summary>
    /// Calls the same GetData as the data/{id} route, so both routes return the same payload for a
    /// given id.
    /// </summary>
    [HttpGet("map/data/{id:Guid}")]
    [HasAnyActiveRight(PermissionRightsEnum.Organogram_Read)]
    public async Task<IActionResult> GetDataFroMap(Guid id)
    {
        var data = await organogramStandardService.GetData(id);
        return Ok(data);
    }

    /// <summary>
    /// Partial edit of one area's data from the body, and unlike GetData it needs the write right.
    /// </summary>
    [HttpPatch("data/{id:Guid}")]
    [HasAnyActiveRight(PermissionRightsEnum.Organogram_Write)]
    public async Task<IActionResult> UpdateData(Guid id, [FromBody] EditOrganogramDataContract editOrganogramDataContract)
    {
        return Ok(await organogramStandardService.EditData(id, editOrganogramDataContract));
    }

    /// <summary>
    /// The resource search contract is bound from request values and narrows which resources the
    /// service offers for this area.
    /// </summary>
    [HttpGet("{id:Guid}/available-resources")]
    [HasAnyActiveRight(PermissionRightsEnum.Organogram_Read)]
    public async Task<IActionResult> GetAvailableResourcesAsync(Guid id, DomainServices.Contracts.Mission.Resources.GetResourceListSearchContract resourcesSearchContract)
    {
        return Ok(await organogramStandardService.GetOrganogramAvailableResourcesForOrganogramArea(id, resourcesSearchContract));
    }

    /// <summary>
    /// Shares its route template with the POST below: GET reads the resources already assigned,
    /// POST changes the assignment.
    /// </summary>
    [HttpGet("{id:Guid}/resources")]
    [HasAnyActiveRight(PermissionRightsEnum.Organogram_Read)]
    public async Task<IActionResult> GetAssignedResources(Guid id)
    {
        return Ok(await organogramStandardService.GetResourcesAssignedToOrganogramItem(id));
    }

    [HttpPost("{id:Guid}/resources")]
    [HasAnyActiveRight(PermissionRightsEnum.Organogram_Write)]
    public async Task<IActionResult> UpdateResourceAssignmentToOrganogramItem(Guid id, [FromBody] UpdateResourceAssignToOrganogramContract assignResourceToOrganogramContract)
    {
        return Ok(await organogramStandardService.UpdateResourceAssignmentToOrganogramItem(id, assignResourceToOrganogramContract));
    }

    /// <summary>
    /// POST adds and PUT edits, and both take the same AddEditOrganogramStandardItemContract body.
    /// </summary>
    [HttpPost]
    [HasAnyActiveRight(PermissionRightsEnum.Organogram_Write)]
    public async Task<IActionResult> Post([FromBody] AddEditOrganogramStandardItemContract addEditOrganogramItemContract)
    {
        return Ok(await organogramStandardService.Add(addEditOrganogramItemContract));
    }

    /// <summary>
    /// Subsector, leaderSector and substaging creation each also need the OrganogramMultiLevel
    /// license feature; the typed ActionResult declares the response shape.
    /// </summary>
    [HttpPost("subsector")]
    [HasAnyActiveRight(PermissionRightsEnum.Organogram_Write)]
    [HasLicenseFeature("OrganogramMultiLevel")]
    public async Task<ActionResult<AddSubsectorResultContract>> Subsector([FromBody] AddSubsectorContract addSubsectorContract)
    {
        var result = await organogramStandardService.AddSubsector(addSubsectorContract);
        return Ok(result);
    }


    /// <summary>
    /// The body parameter is named like a search contract but is the leader-sector creation
    /// contract passed to AddLeaderSector.
    /// </summary>
    [HttpPost("leaderSector")]
    [HasAnyActiveRight(PermissionRightsEnum.Organogram_Write)]
    [HasLicenseFeature("OrganogramMultiLevel")]
    public async Task<ActionResult<DomainServices.Contracts.Common.AddOperationResultContract>> AddLeaderSector([FromBody] AddLeaderSectorOrganogramAreaContract getOrganogramSearchContract)
    {
        var result = await organogramStandardService.AddLeaderSector(getOrganogramSearchContract);
        return Ok(result);
    }

    [HttpPost("substaging")]
    [HasAnyActiveRight(PermissionRightsEnum.Organogram_Write)]
    [HasLicenseFeature("OrganogramMultiLevel")]
    public async Task<ActionResult<AddSubsectorResultContract>> Substaging([FromBody] AddSubstagingContract addSubstagingContract)
    {
        var result = await organogramStandardService.AddSubstaging(addSubstagingContract);
        return Ok(result);
    }


    /// <summary>
    /// Merge and sort are writes handed to the service as a whole body contract, with the service's
    /// result returned.
    /// </summary>
    [HttpPost("merge")]
    [HasAnyActiveRight(PermissionRightsEnum.Organogram_Write)]
    public async Task<ActionResult<MergeSectorsResultContract>> Merge([FromBody] MergeContract mergeContract)
    {
        var result = await organogramStandardService.Merge(mergeContract);
        return Ok(result);
    }

    [HttpPost("sort")]
    [HasAnyActiveRight(PermissionRightsEnum.Organogram_Write)]
    public async Task<ActionResult<SortSectorsResultContract>> Sort([FromBody] SortContract sortContract)
    {
        var result = await organogramStandardService.SortAsync(sortContract);
        return Ok(result);
    }

    /// <summary>
    /// Flat search: the input contract is built with its tree flag false; parentId and query are
    /// optional query values and may arrive null.
    /// </summary>
    [HttpGet("search")]
    [HasAnyActiveRight(PermissionRightsEnum.Organogram_Read)]
    public async Task<IActionResult> Search(Guid? parentId, string query)
    {
        return Ok(await organogramStandardService.SearchOrganogramAreas(new SearchOrganogramInputContract(parentId, query, false)));
    }

    /// <summary>
    /// Department usage check runs under the read right, with the contract bound from request
    /// values.
    /// </summary>
    [HttpGet("check-department-usage")]
    [HasAnyActiveRight(PermissionRightsEnum.Organogram_Read)]
    public async Task<IActionResult> CheckDepartmentUsage(GetOrganogramDepartmentUsageContract contract)
    {
        return Ok(await organogramStandardService.CheckDepartmentUsage(contract));
    }

    /// <summary>
    /// Same service call as Search, but with isTree true, and the action also carries the
    /// OrganogramTreeView license feature.
    /// </summary>
    [HttpGet("tree/search")]
    [HasAnyActiveRight(PermissionRightsEnum.Organogram_Read)]
    [HasLicenseFeature("OrganogramTreeView")]
    public async Task<IActionResult> SearchTree(Guid? parentId, string query)
    {
        return Ok(await organogramStandardService.SearchOrganogramAreas(new SearchOrganogramInputContract(parentId, query, isTree: true)));
    }

    [HttpPut]
    [HasAnyActiveRight(PermissionRightsEnum.Organogram_Write)]
    public async Task<IActionResult> Put([FromBody] AddEditOrganogramStandardItemContract addEditOrganogramItemContract)
    {
        return Ok(await organogramStandardService.Edit(addEditOrganogramItemContract));
    }

    /// <summary>
    /// Returns an empty 200 once the service call completes, since the service gives no result to
    /// pass on.
    /// </summary>
    [HttpPost("structure-change-message")]
    [HasAnyActiveRight(PermissionRightsEnum.Organogram_Write)]
    public async Task<IActionResult> SendStructureChangeMessage([FromBody] SendStructureChangeMessageContract contract)
    {
        await organogramStandardService.SendStructureChangeMessage(contract);
        return Ok();
    }

    [HttpPut("share-mission")]
    [HasAnyActiveRight(PermissionRightsEnum.Organogram_Write)]
    public async Task<IActionResult> ShareMission([FromBody] OrganogramShareMissionContract shareMissionContract)
    {
        return Ok(await organogramStandardService.ShareMission(shareMissionContract));
    }

    /// <summary>
    /// Two GetForMap overloads share a name and are told apart only by their route templates: this
    /// one filters by phrase, the other fetches one area by id.
    /// </summary>
    [HttpGet("for-map")]
    [HasAnyActiveRight(PermissionRightsEnum.Organogram_Read)]
    public async Task<IActionResult> GetForMap([FromQuery] Guid missionId, [FromQuery] string phrase)
    {
        return Ok(await organogramStandardService.GetOrganogramsForMap(missionId, phrase));
    }

    [HttpGet("for-map-single")]
    [HasAnyActiveRight(PermissionRightsEnum.Organogram_Read)]
    public async Task<IActionResult> GetForMap([FromQuery] Guid missionId, [FromQuery] Guid organogramAreaId)
    {
        return Ok(await organogramStandardService.GetOrganogramForMap(missionId, organogramAreaId));
    }
}
