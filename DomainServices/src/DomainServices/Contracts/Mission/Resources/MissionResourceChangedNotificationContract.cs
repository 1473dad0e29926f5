/*
 * Reports one action type on a mission resource, with the mission, optional department station and
 * the resource's mission status.
 */
using System;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Mission.Resources;

public class MissionResourceChangedNotificationContract
{
    public ActionTypeEnum ActionType { get; set; }
    public Guid MissionId { get; set; }
    public Guid? DepartmentStationId { get; set; }
    public ResourceMissionStatusEnum ResourceMissionStatus { get; set; }
    public Guid MissionResourceId { get; set; }
}
