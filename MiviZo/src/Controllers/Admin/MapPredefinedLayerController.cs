using Common.Constants;
using Common.Enums.EntityEnums;
using Common.Exceptions;
using MiviZo.Attributes.Authorization;
using MiviZo.Attributes.Synchronization;
using DomainServices.Contracts.Administration.MapLayers;
using DomainServices.Interfaces.Administration.MapLayers;
using DomainServices.Interfaces.Security.Licenses;
using Interfaces.CommonServices;
using Licensing;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Admin;

/// <summary>
///     Controller for managing predefined map layers.
/// </summary>
[ApiController]
[Authorize]
[Route("api/admin/map-predefined-layers")]
[HasLicenseFeature("AdministrationTacticalMapLayers")]
public class MapPredefinedLayerController : ControllerBase
{
    private readonly IMapPredefinedLayerService mapPredefinedLayerService;
    private readonly IMapPredefinedLayerGroupService mapPredefinedLayerGroupService;
    private readonly IUrlHelperSubservice urlHelperSubservice;
    private readonly ILicenseManager licenseManager;

    /// <summary>
    ///     Constructor.
    /// </summary>
    /// <param name="mapPredefinedLayerService">Predefined map layer management service.</param>
    /// <param name="urlHelperSubservice">Url helper subservice.</param>
    /// <param name="mapPredefinedLayerGroupService">Map predefined layer group service.</param>
    /// <param name="licenseManager">License manager.</param>
    public MapPredefinedLayerController(IMapPredefinedLayerService mapPredefinedLayerService,
        IUrlHelperSubservice urlHelperSubservice, IMapPredefinedLayerGroupService mapPredefinedLayerGroupService,
        ILicenseManager licenseManager)
    {
        this.mapPredefinedLayerService = mapPredefinedLayerService;
        this.urlHelperSubservice = urlHelperSubservice;
        this.licenseManager = licenseManager;
        this.mapPredefinedLayerGroupService = mapPredefinedLayerGroupService;
    }

    /// <summary>
    ///     Gets all predefined map layers.
    /// </summary>
    /// <returns>Predefined map layer management contracts.</returns>
    [HttpGet]
    [HasLicenseFeature("AdministrationTacticalMapOtherLayers")]
    public async Task<IActionResult> GetAll()
    {
        // Both the class-level AdministrationTacticalMapLayers attribute and this action's
        // AdministrationTacticalMapOtherLayers attribute apply here.
        var list = await mapPredefinedLayerService.GetAll();
        return Ok(list);
    }

    /// <summary>
    ///     Adds a new predefined map layer.
    /// </summary>
    /// <param name="addContract">Predefined layers type add contract.</param>
    /// <returns>Add operation result contract.</returns>
    [HttpPost]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> Add([FromForm] MapPredefinedLayerInputContract addContract)
    {
        // Validation throws before the group service is called, so a rejected request adds no
        // layer and assigns no group.
        await ValidateInputContract(addContract);
        // Add goes through the group service so the new layer is also assigned to a group, whereas
        // Edit calls the layer service directly.
        var result = await mapPredefinedLayerGroupService.AddLayerAndAssignToGroup(addContract);

        return Ok(result);
    }

    /// <summary>
    ///     Edits a predefined map layer.
    /// </summary>
    /// <param name="id">Predefined layer identifier.</param>
    /// <param name="editContract">Predefined layer type edit contract.</param>
    /// <returns>Edit operation result contract.</returns>
    [HttpPut("{id}")]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> Edit(Guid id, [FromForm] MapPredefinedLayerInputContract editContract)
    {
        // This runs before the route id is copied in. The checks depend only on the layer type
        // fields of the body.
        await ValidateInputContract(editContract);

        editContract.Id = id;
        var result = await mapPredefinedLayerService.Edit(editContract);

        return Ok(result);
    }

    /// <summary>
    ///     Determines if name exists.
    /// </summary>
    /// <param name="name">Name.</param>
    /// <param name="excludeId">Id to exclude.</param>
    /// <returns>Whether predefined layer name exists.</returns>
    [HttpGet("name-exists/{name}")]
    public async Task<IActionResult> NameExists(string name, Guid? excludeId)
    {
        // With excludeId set, the check ignores that layer, so an edit that keeps its own name is
        // not reported as a clash. With null it checks all layers.
        var result = await mapPredefinedLayerService.IsExistingName(name, excludeId);
        return Ok(result);
    }

    /// <summary>
    ///     Deletes multiple predefined map layer records.
    /// </summary>
    /// <param name="deleteContract">List of predefined map layer identifiers to delete.</param>
    /// <returns>Delete operation result contract.</returns>
    [HttpDelete]
    [IsNotSynchronizationClient]
    [HasLicenseFeature("AdministrationTacticalMapOtherLayers")]
    public async Task<IActionResult> DeleteMany(DomainServices.Contracts.Common.ListIdsContract deleteContract)
    {
        // Besides the class-level feature, deleting needs AdministrationTacticalMapOtherLayers,
        // even when the ids point to hydrant layers.
        var result = await mapPredefinedLayerService.DeleteMany(deleteContract);
        return Ok(result);
    }

    /// <summary>
    ///     Gets the form contract.
    /// </summary>
    /// <returns>Form contract for predefined layers administration.</returns>
    [HttpGet("form")]
    public ActionResult<MapPredefinedLayerFormContract> GetForm()
    {
        var contract = mapPredefinedLayerService.GetForm();
        return Ok(contract);
    }

    /// <summary>
    ///     Gets the edit form contract.
    /// </summary>
    /// <param name="id">Predefined layer identifier.</param>
    /// <returns>Edit form contract for predefined layers administration.</returns>
    [HttpGet("form/{id}")]
    public async Task<ActionResult<MapPredefinedLayerFormContract>> GetEditForm(Guid id)
    {
        var contract = await mapPredefinedLayerService.GetEditForm(id);
        return Ok(contract);
    }

    /// <summary>
    ///     Checks whether url is obtainable form server.
    /// </summary>
    /// <param name="url">Url to check.</param>
    /// <returns>Whether the url is obtainable.</returns>
    [HttpGet("url-obtainable")]
    public async Task<IActionResult> IsUrlObtainable(string url)
    {
        // The url is checked from the server side, so the result reflects what the server can
        // reach, not the browser.
        var result = await urlHelperSubservice.IsUrlObtainable(url);
        return Ok(result);
    }

    /// <summary>
    ///     Gets the hydrants.
    /// </summary>
    /// <returns>List of hydrants.</returns>
    [HttpGet("hydrants")]
    [HasLicenseFeature("AdministrationTacticalMapHydrantLayer")]
    public async Task<IActionResult> GetHydrants()
    {
        var result = await mapPredefinedLayerService.GetHydrantsLayerAsync();
        return Ok(result);
    }

    /// <summary>
    ///     Gets the grid layer.
    /// </summary>
    /// <returns>Grid layer.</returns>
    [HttpGet("gridlayer")]
    [HasLicenseFeature("AdministrationTacticalMapHydrantLayer")]
    public async Task<IActionResult> GetGridLayer()
    {
        // This uses the same hydrant-layer feature as GetHydrants, not a grid-specific one.
        var result = await mapPredefinedLayerService.GetGridLayerAsync();
        return Ok(result);
    }
    
    /// <summary>
    /// Throws LicenseFeatureIsDisabledException naming the feature that blocks the requested
    /// LayerType. Hydrant layers need the hydrant feature and an offered hydrant type; every other
    /// type needs the other-layers feature. It reads only the body, never the route id.
    /// </summary>
    private async Task ValidateInputContract(MapPredefinedLayerInputContract inputContract)
    {
        var license = await licenseManager.GetLicense();

        if (inputContract.LayerType == PredefinedMapLayerTypeEnum.Hydrants)
        {
            if (!license.Features.AdministrationTacticalMapHydrantLayer)
            {
                throw new LicenseFeatureIsDisabledException("AdministrationTacticalMapHydrantLayer");
            }

            // The allowed hydrant types come from GetHydrantsLayerTypes. A requested type not in
            // that list is reported as AdministrationTacticalMapHydrantLayerWithAllOptions being
            // off. If the list is empty, every hydrant request fails.
            var isAllowedOption = (await mapPredefinedLayerService.GetHydrantsLayerTypes())
                .Any(type => type.Value == inputContract.HydrantsLayerType);
            if (!isAllowedOption)
            {
                throw new LicenseFeatureIsDisabledException("AdministrationTacticalMapHydrantLayerWithAllOptions");
            }
        }

        // Hydrant requests skip this check, so the hydrant and other-layers features each gate a
        // separate set of layer types.
        if (inputContract.LayerType != PredefinedMapLayerTypeEnum.Hydrants &&
            !license.Features.AdministrationTacticalMapOtherLayers)
        {
            throw new LicenseFeatureIsDisabledException("AdministrationTacticalMapOtherLayers");
        }
    }
}
