/*
 * Serves the CRM shift schedule of a mission: shift definitions, schedule entries and the roles
 * attached to a schedule. Each action passes its route value or body DTO to one call on the shift
 * schedule service. It returns that call's result, or an empty 200 for deletes. The missionId
 * route segment is part of every URL, but only GetShiftSchedule binds it. The other actions
 * identify their target by the DTO or by the id in the path.
 */
using MiviZo.Attributes.Authorization;
using DomainServices.Dto.Mission.Crm;
using Interfaces.Mission;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Mission
{
    /// <summary>
    /// Authentication and the Crm licence feature apply to every action; no action here adds a
    /// per-right check.
    /// </summary>
    [Authorize]
    [Route("api/missions/crm/{missionId}/shift")]
    [ApiController]
    [HasLicenseFeature("Crm")]
    public class CrmShiftScheduleController : Controller
    {
        private ICrmShiftScheduleService _shiftScheduleService;

        public CrmShiftScheduleController(ICrmShiftScheduleService shiftScheduleService)
        {
            _shiftScheduleService = shiftScheduleService;
        }

        /// <summary>
        /// A GET on the bare route returns the whole schedule for the mission named in the path.
        /// </summary>
        [HttpGet]
        public async Task<ActionResult<CrmShiftScheduleDto>> GetShiftSchedule(Guid missionId)
        {
            var res = await _shiftScheduleService.GetShiftSchedule(missionId);
            return Ok(res);
        }

        /// <summary>
        /// The body DTO is passed whole, and the definition the service returns is sent back.
        /// </summary>
        [HttpPost("add-shift-definition")]
        public async Task<ActionResult<CrmShiftDefinitionDto>> AddShiftDefinition([FromBody] CrmShiftDefinitionDto shiftDefinition)
        {
            var res = await _shiftScheduleService.AddShiftDefinition(shiftDefinition);
            return Ok(res);
        }

        [HttpPut("edit-shift-definition")]
        public async Task<IActionResult> EditShiftDefinition([FromBody] CrmShiftDefinitionDto shiftDefinition)
        {
            var res = await _shiftScheduleService.EditShiftDefinition(shiftDefinition);
            return Ok(res);
        }

        [HttpDelete("delete-shift-definition/{shiftDefinitionId}")]
        public async Task<IActionResult> DeleteShiftDefinition(Guid shiftDefinitionId)
        {
            await _shiftScheduleService.DeleteShiftDefinition(shiftDefinitionId);
            return Ok();
        }

        [HttpPost("add-shift-schedule-entry")]
        public async Task<IActionResult> AddShiftScheduleEntry([FromBody] CrmShiftScheduleEntryDto shiftScheduleEntry)
        {
            var res = await _shiftScheduleService.AddShiftScheduleEntry(shiftScheduleEntry);
            return Ok(res);
        }

        [HttpPut("edit-shift-schedule-entry")]
        public async Task<IActionResult> EditShiftScheduleEntry([FromBody] CrmShiftScheduleEntryDto shiftScheduleEntry)
        {
            var res = await _shiftScheduleService.EditShiftScheduleEntry(shiftScheduleEntry);
            return Ok(res);
        }

        [HttpDelete("delete-shift-schedule-entry/{shiftScheduleEntryId}")]
        public async Task<IActionResult> DeleteShiftScheduleEntry(Guid shiftScheduleEntryId)
        {
            await _shiftScheduleService.DeleteShiftScheduleEntry(shiftScheduleEntryId);
            return Ok();
        }

        /// <summary>
        /// The schedule id comes from the path and the role list from the body; an empty list is
        /// passed on as it is.
        /// </summary>
        [HttpPost("{shiftScheduleId}/update-roles")]
        public async Task<IActionResult> UpdateRoles(Guid shiftScheduleId, [FromBody] List<CrmShiftScheduleRoleDto> roles)
        {
            var res = await _shiftScheduleService.UpdateRoles(shiftScheduleId, roles);
            return Ok(res);
        }
    }
}
