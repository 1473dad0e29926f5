/*
 * Pairs a resource's previous and current working and mission statuses for a dispatch-note
 * qualification check; either previous status may be null.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Mission.Resources
{
    public class CheckDispatchNoteQualificationContract
    {
        public ResourceWorkingStatusEnum? PreviousWorkingStatus { get; set; }
        public ResourceWorkingStatusEnum CurrentWorkingStatus { get; set; }
        public ResourceMissionStatusEnum? PreviousMissionStatus { get; set; }
        public ResourceMissionStatusEnum CurrentMissionStatus { get; set; }
    }
}
