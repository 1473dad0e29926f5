/*
 * Exposes the mission CRM over HTTP. Each action takes its bound contract or route value and
 * awaits one call on one of two services. The CRM service handles roles, readiness, presence,
 * return dates and substitutions, and the CRM task service handles task lists, ordering, forms,
 * adding and editing. The outcome is wrapped in a 200 response. No state is kept between requests
 * beyond the two injected services, and no call order is required.
 */
using Common.Enums.EntityEnums;
using MiviZo.Attributes.Authorization;
using DomainServices.Contracts.Mission.Crm;
using DomainServices.Interfaces.Mission;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Mission;

/// <summary>
/// These class-level attributes apply to every action below: a request needs an authenticated user
/// and the licence feature Crm. Actions marked HasAnyActiveRight add a rights check on top of that.
/// </summary>
[Authorize]
[Route("api/missions/crm")]
[ApiController]
[HasLicenseFeature("Crm")]
public class CrmController: Controller
{
    /// <summary>
    /// Handles the mission and user role operations; it is set once by dependency injection.
    /// </summary>
    private readonly ICrmService crmService;
    /// <summary>
    /// The task endpoints below delegate here.
    /// </summary>
    private readonly ICrmTaskService crmTaskService;

    public CrmController(ICrmService crmService, ICrmTaskService crmTaskService)
    {
        this.crmService = crmService;
        this.crmTaskService = crmTaskService;
    }
    
    [HttpGet("active-roles")]
    [HasAnyActiveRight(PermissionRightsEnum.CRM_Read)]
    public async Task<IActionResult> GetActiveRoles([FromQuery] CrmActiveRolesListGetContract getListContract)
    {
        // MissionId is the only field of the query contract read here.
        return Ok(await crmService.GetMissionActiveRoles(getListContract.MissionId));
    }

    [HttpGet("user-roles")]
    [HasAnyActiveRight(PermissionRightsEnum.CRM_Read)]
    public async Task<IActionResult> GetUserRoles([FromQuery] CrmGetUserRoleListContract data)
    {
        return Ok(await crmService.GetUserActiveRoles(data.MissionId, data.UserId));
    }

    /// <summary>
    /// This action has no per-action right attribute, unlike ChangeRoleIsPresent. The whole body
    /// contract goes to the service, and the response has no body.
    /// </summary>
    [HttpPut("change-readiness")]
    public async Task<IActionResult> ChangeReadiness([FromBody] CrmChangeReadinessContract changeContract)
    {
        await crmService.ChangeReadiness(changeContract);
        return Ok();
    }

    [HttpPut("change-role-is-present")]
    [HasAnyActiveRight(PermissionRightsEnum.CRM_Write)]
    public async Task<IActionResult> ChangeRoleIsPresent([FromBody] CrmChangeRoleIsPresentContract changeContract)
    {
        await crmService.ChangeRoleIsPresent(changeContract);
        return Ok();
    }

    /// <summary>
    /// Like ChangeReadiness, only the class-level attributes guard this endpoint and the next one.
    /// </summary>
    [HttpPut("change-role-expected-return-date")]
    public async Task<IActionResult> ChangeRoleExpectedReturnDate([FromBody] CrmChangeRoleExpectedReturnDateContract changeContract)
    {
        await crmService.ChangeRoleExpectedReturnDate(changeContract);
        return Ok();
    }

    [HttpPut("change-role-substitution")]
    public async Task<IActionResult> ChangeRoleSubstitution([FromBody] CrmChangeRoleSubstitutionContract changeContract)
    {
        await crmService.ChangeRoleSubstitution(changeContract);
        return Ok();
    }

    [HttpGet("tasks/active")]
    [HasAnyActiveRight(PermissionRightsEnum.CRM_Read)]
    public async Task<ActionResult<IEnumerable<GetCrmTaskResultWithTimelineContract>>> GetActiveMessages([FromQuery] GetCrmTasksContract contract)
    {
        var result = await crmTaskService.GetActiveTasks(contract);
        return Ok(result);
    }

    [HttpGet("tasks/completed")]
    [HasAnyActiveRight(PermissionRightsEnum.CRM_Read)]
    public async Task<ActionResult<IEnumerable<GetCrmTaskResultWithTimelineContract>>> GetCompletedMessages([FromQuery] GetCrmTasksContract contract)
    {
        var result = await crmTaskService.GetCompletedTasks(contract);
        return Ok(result);
    }

    /// <summary>
    /// No [FromBody] is written here or on AddTask and EditTask, but [ApiController] binds a
    /// complex parameter like this contract from the request body.
    /// </summary>
    [HttpPut("tasks/order")]
    [HasAnyActiveRight(PermissionRightsEnum.CRM_Write)]
    public async Task<IActionResult> SetOrder(SetCrmTaskOrderContract contract)
    {
        await crmTaskService.SetTaskOrder(contract);
        return Ok();
    }

    /// <summary>
    /// The mission id comes from the route segment and is passed unchanged to the service.
    /// </summary>
    [HttpGet("tasks/add-form/{missionId}")]
    [HasAnyActiveRight(PermissionRightsEnum.CRM_Write)]
    public async Task<ActionResult<CrmTaskFormContract>> GetAddForm(Guid missionId)
    {
        var form = await crmTaskService.GetAddForm(missionId);
        return Ok(form);
    }

    [HttpGet("tasks/edit-form/{crmTaskId}")]
    [HasAnyActiveRight(PermissionRightsEnum.CRM_Write)]
    public async Task<ActionResult<CrmTaskFormContract>> GetEditForm(Guid crmTaskId)
    {
        var form = await crmTaskService.GetEditForm(crmTaskId);
        return Ok(form);
    }

    [HttpPost("tasks")]
    [HasAnyActiveRight(PermissionRightsEnum.CRM_Write)]
    public async Task<ActionResult<AddCrmTaskContractResult>> AddTask(AddCrmTaskContract contract)
    {
        var result = await crmTaskService.AddTask(contract);
        return Ok(result);
    }

    [HttpPut("tasks")]
    [HasAnyActiveRight(PermissionRightsEnum.CRM_Write)]
    public async Task<ActionResult<UpdateCrmTaskContractResult>> EditTask(EditCrmTaskContract contract)
    {
        var result = await crmTaskService.UpdateTask(contract);
        return Ok(result);
    }
}
