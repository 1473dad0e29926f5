/*
 * Identifies a mission resource in a mission with its previous and current working and mission
 * statuses for an activity check; the previous values may be null.
 */
using Common.Enums.EntityEnums;
using System;

namespace DomainServices.Contracts.Mission.Resources
{
    public class CheckResourceMissionActivityContract
    {
        public Guid MissionResourceId { get; set; }
        public Guid MissionId { get; set; }
        public ResourceWorkingStatusEnum? PreviousWorkingStatus { get; set; }
        public ResourceWorkingStatusEnum CurrentWorkingStatus { get; set; }
        public ResourceMissionStatusEnum? PreviousMissionStatus { get; set; }
        public ResourceMissionStatusEnum CurrentMissionStatus { get; set; }
    }
}
