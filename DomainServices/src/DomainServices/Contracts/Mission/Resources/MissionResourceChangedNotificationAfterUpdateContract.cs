/*
 * Records a mission resource's state before and after an update, alongside the mission, mission
 * resource and optional department station ids. The mission status and four crew counts each come
 * as a Previous and Current pair.
 */
using System;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Mission.Resources;

public class MissionResourceChangedNotificationAfterUpdateContract
{
    public Guid MissionId { get; set; }
    public Guid MissionResourceId { get; set; }
    public Guid? DepartmentStationId { get; set; }
    public ResourceMissionStatusEnum PreviousMissionStatus { get; set; }
    public ResourceMissionStatusEnum CurrentMissionStatus { get; set; }
    /// <summary>
    /// Each count is nullable, so a null means no value was given; compare it with the matching
    /// Previous property to see a change.
    /// </summary>
    public int? CurrentActualGroupLeaderCount { get; set; }
    public int? CurrentActualStaffCount { get; set; }
    public int? CurrentActualResourceLeaderCount { get; set; }
    public int? CurrentActualScbaCount { get; set; }
    public int? PreviousActualGroupLeaderCount { get; set; }
    public int? PreviousActualStaffCount { get; set; }
    public int? PreviousActualResourceLeaderCount { get; set; }
    public int? PreviousActualScbaCount { get; set; }
}
