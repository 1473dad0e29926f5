/*
 * Names a mission resource, its new FMS status and its optional previous working status for
 * checking an update made through FMS.
 */
using Common.Enums.EntityEnums;
using System;

namespace DomainServices.Contracts.Mission.Resources
{
    public class CheckMissionResourceUpdateByFMSContract
    {
        public Guid MissionResourceId { get; set; }
        public FMSResourceStatusEnum FMS { get; set; }
        public ResourceWorkingStatusEnum? PreviousWorkingStatus { get; set; }
    }
}
