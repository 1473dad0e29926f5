/*
 * Exposes create, read, update and delete endpoints for a mission's equipment entries, each
 * forwarding its route id and any body contract to IMissionEquipmentService and returning the
 * result with 200. Listing and creation are keyed by mission id, while single reads, edits and
 * deletes use the equipment entry's own id. The class-level Authorize requires an authenticated
 * caller for every action.
 */
using Interfaces.Mission;
using Contracts.Mission.MissionEquipment;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading.Tasks;
#pragma warning disable CA1014, CA1054, CA1707

namespace MiviZo.Controllers.MissionEquipmentController;

[Route("api/mission-equipment")]
[Produces("application/json")]
[Authorize]
public class MissionEquipmentController : Controller
{
    private readonly IMissionEquipmentService missionEquipmentService;

    public MissionEquipmentController(IMissionEquipmentService missionEquipmentService)
    {
        this.missionEquipmentService = missionEquipmentService;
    }

    [HttpGet("{missionId:Guid}")]
    public async Task<ActionResult> Get([FromRoute] Guid missionId)
    {
        var result = await missionEquipmentService.Get(missionId);
        return Ok(result);
    }

    /// <summary>
    /// The single/ prefix keeps this GUID route apart from the mission listing at the root, which
    /// also takes a GUID.
    /// </summary>
    [HttpGet("single/{id:Guid}")]
    public async Task<ActionResult> GetById([FromRoute] Guid id)
    {
        var result = await missionEquipmentService.GetById(id);
        return Ok(result);
    }

    [HttpPost("mission/{missionId:Guid}")]
    public async Task<ActionResult> Post([FromRoute] Guid missionId, [FromBody] AddEditMissionEquipmentContract missionEquipmentContract)
    {
        // The route's missionId goes to Add as the second argument, after the body contract.
        var result = await missionEquipmentService.Add(missionEquipmentContract, missionId);
        return Ok(result);
    }

    [HttpPut("{missionEquipmentId:Guid}")]
    public async Task<ActionResult> Put([FromRoute] Guid missionEquipmentId, [FromBody] AddEditMissionEquipmentContract missionEquipmentContract)
    {
        var result = await missionEquipmentService.Edit(missionEquipmentContract, missionEquipmentId);
        return Ok(result);
    }

    [HttpDelete("{missionEquipmentId:Guid}")]
    public async Task<ActionResult> Delete([FromRoute] Guid missionEquipmentId)
    {
        var result = await missionEquipmentService.Delete(missionEquipmentId);
        return Ok(result);
    }
}
