/*
 * Exposes the administration HTTP API for predefined map layer groups as a thin layer over
 * IMapPredefinedLayerGroupService. Every action awaits one service call and wraps its return value
 * in a 200 OK, so outcomes and errors are whatever the service puts into its result contracts or
 * throws. Access requires an authenticated user and the AdministrationTacticalMapLayerGroups
 * license feature. The four actions that change data (Add, Edit, DeleteMany, ChangeParent) are
 * also marked IsNotSynchronizationClient, while the reads are not.
 */
using MiviZo.Attributes.Authorization;
using MiviZo.Attributes.Synchronization;
using Contracts.Administration.MapLayers;
using DomainServices.Contracts.Administration.MapLayers;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.MapLayers;
using DomainServices.Services.Administration.MapLayers;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Admin;

/// <summary>
/// With ApiController, complex parameters such as the input contracts bind from the request body
/// even without FromBody. An invalid model, or a route id that is not a Guid, yields a 400 before
/// the action runs.
/// </summary>
[ApiController]
[Authorize]
[Route("api/admin/map-predefined-layers-groups")]
[HasLicenseFeature("AdministrationTacticalMapLayerGroups")]
public class MapPredefinedLayerGroupController : ControllerBase {
    private readonly IMapPredefinedLayerGroupService mapPredefinedLayerGroupService;
    public MapPredefinedLayerGroupController(IMapPredefinedLayerGroupService mapPredefinedLayerGroupService) {
        this.mapPredefinedLayerGroupService = mapPredefinedLayerGroupService;
    }

    [HttpGet]
    public async Task<IActionResult> GetAll() {
        List<GetMapPredefinedLayerGroupContract> groups = await mapPredefinedLayerGroupService.GetAll();
        return Ok(groups);
    }

    [HttpPost]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> Add([FromBody] MapPredefinedLayerGroupInputContract addContract) {
        AddOperationResultContract resut = await mapPredefinedLayerGroupService.Add(addContract);
        return Ok(resut);
    }

    [HttpPut("{id}")]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> Edit(Guid id, MapPredefinedLayerGroupInputContract editContract) {
        // The route id overwrites any Id sent in the body, so PUT .../{id} always edits the group
        // named in the URL.
        editContract.Id = id;
        OperationResultContract result = await mapPredefinedLayerGroupService.Edit(editContract);
        return Ok(result);
    }

    [HttpGet("name-exists/{name}")]
    public async Task<IActionResult> NameExists(string name, Guid? excludeId) {
        bool result = await mapPredefinedLayerGroupService.IsExistingName(name, excludeId);
        return Ok(result);
    }

    [HttpDelete]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> DeleteMany(ListIdsContract deleteContract) {
        return Ok(await mapPredefinedLayerGroupService.DeleteManyGroupsAndLayers(deleteContract));
    }

    [HttpGet("form")]
    public async Task<ActionResult<MapPredefinedLayerGroupFormContract>> GetForm() {
        MapPredefinedLayerGroupFormContract form = await mapPredefinedLayerGroupService.GetForm();
        return Ok(form);
    }

    [HttpGet("form/{id}")]
    public async Task<ActionResult<MapPredefinedLayerGroupFormContract>> GetEditForm(Guid id) {
        MapPredefinedLayerGroupFormContract editForm = await mapPredefinedLayerGroupService.GetEditForm(id);
        return Ok(editForm);
    }

    [HttpPut("change-parent")]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> ChangeParent(LayerGroupParentChangeContract contract) {
        return Ok(await mapPredefinedLayerGroupService.ChangeParent(contract));
    }
}
