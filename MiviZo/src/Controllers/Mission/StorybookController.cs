/*
 * Exposes the mission storybook over HTTP as thin actions that each hand their request contract to
 * the storybook service and return whatever it produces with a 200 response. The item list goes
 * through the cache service, while the colour, grade, status, change-request, joker-unlock and
 * date updates call the service directly. The controller holds no state beyond the two injected
 * services and adds no checks of its own to the contracts.
 */
using MiviZo.Attributes.Authorization;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Simulation;
using DomainServices.Contracts.Simulation.Scheduler;
using Interfaces.CommonServices;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Mission;

/// <summary>
/// Every action inherits these attributes: an authenticated user, the timeline read right and the
/// named license feature. The write actions below carry an extra rights attribute naming the write
/// right.
/// </summary>
[Authorize]
[Route("api/missions/storybook")]
[HasAnyRight(PermissionRightsEnum.CRM_Timeline_Read)]
[HasLicenseFeature("TrainingSimulationEnabled")]
public class StorybookController : Controller
{
    private readonly DomainServices.Interfaces.Simulation.IStorybookService _storybookService;
    private readonly ICacheService _cacheService;

    public StorybookController(DomainServices.Interfaces.Simulation.IStorybookService storybookService, ICacheService cacheService)
    {
        _storybookService = storybookService;
        _cacheService = cacheService;
    }

    [HttpPost("list")]
    public async Task<IActionResult> Get([FromBody] GetStorybookItemsFilterContract filter)
    {
        // The filter goes to the cache service together with a delegate, and GetItems runs only
        // when the cache service invokes that delegate. A cached result shows the items as they
        // were when it was stored, and nothing in this controller evicts it after the update
        // actions run.
        GetStorybookItemsResultContract data = await _cacheService.FromCache(filter, () => _storybookService.GetItems(filter));

        return Ok(data);
    }

    [HttpPost("update-color")]
    [HasAnyRight(PermissionRightsEnum.CRM_Timeline_Write, PermissionRightsEnum.CRM_Timeline_Write)]
    public async Task<IActionResult> UpdateColor([FromBody] UpdateStorybookItemColorContract contract)
    {
        var result = await _storybookService.UpdateColor(contract);
        return Ok(result);
    }

    [HttpPost("update-grade")]
    [HasAnyRight(PermissionRightsEnum.CRM_Timeline_Write, PermissionRightsEnum.CRM_Timeline_Write)]
    public async Task<IActionResult> UpdateGrade([FromBody] UpdateStorybookItemGradeContract contract)
    {
        var result = await _storybookService.UpdateGrade(contract);
        return Ok(result);
    }

    [HttpPost("update-status")]
    [HasAnyRight(PermissionRightsEnum.CRM_Timeline_Write, PermissionRightsEnum.CRM_Timeline_Write)]
    public async Task<IActionResult> UpdateStatus([FromBody] UpdateStorybookMessageStatusContract contract)
    {
        var result = await _storybookService.UpdateStatus(contract);
        return Ok(result);
    }

    /// <summary>
    /// This action is synchronous, unlike the others, because the service returns the colour list
    /// with no awaited work. GetAvailableGrades below follows the same pattern.
    /// </summary>
    [HttpGet("get-available-colors")]
    public IActionResult GetAvailableColors()
    {
        var result = _storybookService.GetAvailableColors();
        return Ok(result);
    }

    [HttpGet("get-available-grades")]
    public IActionResult GetAvailableGrades()
    {
        var result = _storybookService.GetAvailableGrades();
        return Ok(result);
    }

    [HttpPost("update-change-request")]
    [HasAnyRight(PermissionRightsEnum.CRM_Timeline_Write, PermissionRightsEnum.CRM_Timeline_Write)]
    public async Task<IActionResult> UpdateChangeRequest([FromBody] UpdateStorybookItemChangeRequestContract contract)
    {
        var result = await _storybookService.UpdateChangeRequest(contract);
        return Ok(result);
    }

    /// <summary>
    /// This action takes the same event-date contract as UpdateEventDate, and the two differ only
    /// in which service method receives it.
    /// </summary>
    [HttpPost("unlock-joker-event")]
    [HasAnyRight(PermissionRightsEnum.CRM_Timeline_Write, PermissionRightsEnum.CRM_Timeline_Write)]
    public async Task<IActionResult> UnlockJokerEvent([FromBody] SetSimulationEventDateContract contract)
    {
        var result = await _storybookService.UnlockJokerEvent(contract);
        return Ok(result);
    }

    [HttpPost("unlock-joker-message")]
    [HasAnyRight(PermissionRightsEnum.CRM_Timeline_Write, PermissionRightsEnum.CRM_Timeline_Write)]
    public async Task<IActionResult> UnlockJokerMessage([FromBody] SetSimulationMessageDateContract contract)
    {
        var result = await _storybookService.UnlockJokerMessage(contract);
        return Ok(result);
    }

    /// <summary>
    /// Event, message and information dates each have their own contract type and service method.
    /// The controller forwards each contract unchanged.
    /// </summary>
    [HttpPost("update-event-date")]
    [HasAnyRight(PermissionRightsEnum.CRM_Timeline_Write, PermissionRightsEnum.CRM_Timeline_Write)]
    public async Task<IActionResult> UpdateEventDate([FromBody] SetSimulationEventDateContract contract)
    {
        var result = await _storybookService.UpdateEventDate(contract);
        return Ok(result);
    }

    [HttpPost("update-message-date")]
    [HasAnyRight(PermissionRightsEnum.CRM_Timeline_Write, PermissionRightsEnum.CRM_Timeline_Write)]
    public async Task<IActionResult> UpdateMessageDate([FromBody] SetSimulationMessageDateContract contract)
    {
        var result = await _storybookService.UpdateMessageDate(contract);
        return Ok(result);
    }

    [HttpPost("update-information-date")]
    [HasAnyRight(PermissionRightsEnum.CRM_Timeline_Write, PermissionRightsEnum.CRM_Timeline_Write)]
    public async Task<IActionResult> UpdateInformationDate([FromBody] SetSimulationInformationDateContract contract)
    {
        var result = await _storybookService.UpdateInformationDate(contract);
        return Ok(result);
    }
}
