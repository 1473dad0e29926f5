using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DomainServices.Contracts.Mission.Crm;
using DomainServices.Dto.Mission.Crm;

namespace Interfaces.Mission
{
    /// <summary>
    /// Reads and changes the ordered list of CRM timeline events of a mission.
    /// </summary>
    public interface ICrmTimelineEventService
    {
        /// <summary>
        /// Gets all CRM Timeline events for the given mission id.
        /// </summary>
        /// <param name="missionId">The mission Id.</param>
        /// <returns>A list of <seealso cref="GetCrmTimeLineEventDto"/>.</returns>
        Task<List<GetCrmTimeLineEventDto>> GetList(Guid missionId);

        /// <summary>
        /// Add new timeline event
        /// </summary>
        /// <param name="missionId">mission id</param>
        /// <param name="dto">timeline event</param>
        /// <returns>timeline event</returns>
        Task<GetCrmTimeLineEventDto> Add(Guid missionId, AddUpdateCrmTimelineEventDto dto);

        /// <summary>
        /// Update a timeline event
        /// </summary>
        /// <param name="missionId">Id of the mission to set it to</param>
        /// <param name="timeLineEventId">The Id of the timeline event to be updated</param>
        /// <param name="dto">The updated data Id null the order of the timeline event stays unchanged</param>
        /// <returns>Updated timeline event</returns>
        Task<GetCrmTimeLineEventDto> Update(Guid missionId, Guid timeLineEventId, AddUpdateCrmTimelineEventDto dto);

        /// <summary>
        /// Delete a crm timeline event
        /// </summary>
        /// <param name="timeLineEventId">Id of the crm timeline event</param>
        /// <returns>true if delete made successfully, else false</returns>
        Task<bool> Delete(Guid timeLineEventId);

        /// <summary>
        /// Change an event's order in the CRM Timeline events list
        /// </summary>
        /// <param name="contract"><seealso cref="ChangeCrmTimelineEventOrderContract"/></param>
        /// <returns>True if the operation was successful, else False</returns>
        Task<bool> ChangeEventOrder(ChangeCrmTimelineEventOrderContract contract);
    }
}
