/*
 * Adds to a group member its mission resource id, an optional FMS status and its mission and
 * working status.
 */
using System;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Mission.Resources;

public class MissionResourceGroupMemberContract : ResourceGroupMemberContract
{
    public Guid MissionResourceId { get; set; }
    public FMSResourceStatusEnum? FMSStatus { get; set; }
    public ResourceMissionStatusEnum MissionStatus { get; set; }

    public ResourceWorkingStatusEnum WorkingStatus { get; set; }
}
