/*
 * Serves the mission priority administration endpoints, requiring authentication and the
 * AdministrationMissionPriority license feature. The list comes from the service's grid-data
 * method, called synchronously. Add, edit and delete await the service, are marked
 * IsNotSynchronizationClient, and return its result as 200 OK.
 */
using MiviZo.Attributes.Authorization;
using DomainServices.Contracts.Administration.MissionPriorities;
using DomainServices.Interfaces.Administration.MissionPriorities;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using MiviZo.Attributes.Synchronization;

namespace MiviZo.Controllers.Admin;

[ApiController]
[Authorize]
[Route("api/admin/mission-priorities")]
[HasLicenseFeature("AdministrationMissionPriority")]
public class MissionPriorityController : ControllerBase {
    private IMissionPriorityService missionPriorityService;

    public MissionPriorityController(IMissionPriorityService missionPriorityService) {
        this.missionPriorityService = missionPriorityService;
    }

    [HttpGet]
    public IActionResult GetAll() {
        var result = missionPriorityService.GetAllDataForGrid();
        return Ok(result);
    }

    [HttpPost]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> Add(MissionPriorityFormInputContract addContract) {
        var result = await missionPriorityService.Add(addContract);
        return Ok(result);
    }

    [HttpPut("{id}")]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> Edit(Guid id, MissionPriorityFormInputContract editContract) {
        // The route id overrides any Id in the body, so PUT .../{id} always targets that priority.
        editContract.Id = id;
        var result = await missionPriorityService.Edit(editContract);
        return Ok(result);
    }

    [HttpDelete]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> DeleteMany(DomainServices.Contracts.Common.ListIdsContract deleteContract) {
        var result = await missionPriorityService.DeleteMany(deleteContract);
        return Ok(result);
    }
}
