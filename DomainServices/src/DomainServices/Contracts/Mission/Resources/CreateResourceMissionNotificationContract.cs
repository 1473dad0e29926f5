/*
 * Input for creating a notification about a mission resource's status change, with previous
 * statuses that may be null and the current ones.
 */
using Common.Enums.EntityEnums;
using System;

namespace DomainServices.Contracts.Mission.Resources
{
    public class CreateResourceMissionNotificationContract
    {
        public Guid MissionResourceId { get; set; }
        public Guid MissionId { get; set; }
        public ResourceWorkingStatusEnum? PreviousWorkingStatus { get; set; }
        public ResourceWorkingStatusEnum CurrentWorkingStatus { get; set; }
        public ResourceMissionStatusEnum? PreviousMissionStatus { get; set; }
        public ResourceMissionStatusEnum CurrentMissionStatus { get; set; }
    }
}
