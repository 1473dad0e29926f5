/*
 * Manages the timeline events of a mission's CRM: listing, adding, updating, deleting and
 * reordering. Each action forwards to one timeline event service call and returns its result in a
 * 200 response. List, add and update take the mission id from the route. Delete and reorder
 * identify their target only by the event id or the contract.
 */
using MiviZo.Attributes.Authorization;
using DomainServices.Dto.Mission.Crm;
using DomainServices.Contracts.Mission.Crm;
using Interfaces.Mission;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Mission
{
    [Authorize]
    [Route("api/missions/crm/{missionId}/timeline-event")]
    [ApiController]
    [HasLicenseFeature("Crm")]
    public class CrmTimelineEventController : Controller
    {
        private ICrmTimelineEventService _crmTimelineEventService;

        public CrmTimelineEventController(ICrmTimelineEventService crmTimelineEventService)
        {
            _crmTimelineEventService = crmTimelineEventService;
        }

        [HttpGet("list")]
        public async Task<ActionResult<CrmShiftScheduleDto>> GetTimelineEvents(Guid missionId)
        {
            var res = await _crmTimelineEventService.GetList(missionId);
            return Ok(res);
        }

        [HttpPost]
        public async Task<ActionResult> AddTimelineEvent(Guid missionId, AddUpdateCrmTimelineEventDto dto)
        {
            var res = await _crmTimelineEventService.Add(missionId, dto);
            return Ok(res);
        }

        /// <summary>
        /// Because of the :guid constraint, a segment that is not a GUID does not match this route,
        /// so the request gets a 404 instead of reaching the action.
        /// </summary>
        [HttpPut("{timelineEventId:guid}")]
        public async Task<ActionResult> UpdateTimelineEvent(Guid missionId, Guid timelineEventId, AddUpdateCrmTimelineEventDto dto)
        {
            var res = await _crmTimelineEventService.Update(missionId, timelineEventId, dto);
            return Ok(res);
        }

        [HttpDelete("{timelineEventId:guid}")]
        public async Task<ActionResult> DeleteTimelineEvent(Guid timelineEventId)
        {
            var res = await _crmTimelineEventService.Delete(timelineEventId);
            return Ok(res);
        }

        /// <summary>
        /// The update route above cannot capture this path, because change-order is not a GUID.
        /// </summary>
        [HttpPut("change-order")]
        public async Task<ActionResult> ChangeTimelineEventOrder(ChangeCrmTimelineEventOrderContract contract)
        {
            var res = await _crmTimelineEventService.ChangeEventOrder(contract);
            return Ok(res);
        }

    }
}
