using MiviZo.Attributes.Authorization;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Missions;
using DomainServices.Interfaces.Missions;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;


namespace MiviZo.Controllers.Missions;

/// <summary>
///     Controller providing services for missions and mission basic information management.
/// </summary>
[Authorize]
[Produces("application/json")]
[Route("api/missions/information")]
public class MissionInformationController : Controller
{
    private readonly IMissionInformationService missionInformationService;
    private readonly IMissionService missionService;
    
    public MissionInformationController(IMissionInformationService missionInformationService, IMissionService missionService)
    {
        this.missionInformationService = missionInformationService;
        this.missionService = missionService;
    }

    /// <summary>
    ///     Gets edit form of mission basic information.
    /// </summary>
    /// <param name="id">ID of mission to be edited</param>
    [HttpGet("form/{id}")]
    [HasAnyRight(PermissionRightsEnum.CRM_Timeline_Read)]
    public async Task<IActionResult> GetEditForm(Guid id, [FromQuery] bool isMultiMission = false)
    {
        var contract = await missionInformationService.GetEditForm(id, isMultiMission);
        return Ok(contract);
    }

    /// <summary>
    ///     Edits mission basic information.
    /// </summary>
    /// <param name="id">ID of mission to be edited</param>
    /// <param name="editContract">Input contract containing information to be updated</param>
    [HttpPut("{id}")]
    [HasAnyRight(PermissionRightsEnum.CRM_Timeline_Write)]
    public async Task<IActionResult> Edit(Guid id, [FromBody] MissionInformationFormInputContract editContract)
    {
        editContract.Id = id;

        var resultContract = await missionInformationService.Edit(editContract);
        return Ok(resultContract);
    }

    /// <summary>
    ///     Retrieves basic mission information.
    /// </summary>
    /// <param name="id">ID of the mission</param>
    [HttpGet("{id}")]
    public async Task<IActionResult> GetMissionBaseInfo(Guid id)
    {
        var contract = await missionInformationService.GetMissionBaseInfo(id);
        return Ok(contract);
    }

    [HttpGet("mission-exists/{id}")]
    public async Task<IActionResult> CheckIfMissionExists(Guid id)
    {
        var isExists = await missionService.CheckIfMissionExist(id);
        return Ok(isExists);
    }
}
