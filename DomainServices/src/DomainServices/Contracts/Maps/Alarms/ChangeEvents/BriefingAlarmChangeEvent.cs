/*
 * Change event announcing a briefing alarm for a mission, optionally scoped to a department
 * station.
 */
using DomainModel.ChangeEvents;
using Common.Enums.EntityEnums;
using System;
using DomainServices.Contracts.Maps.Alarms;

namespace DomainServices.Contracts.Maps.Alarms.ChangeEvents;

public class BriefingAlarmChangeEvent : ChangeEventBase
{
    public Guid MissionId { get; }
    public Guid? DepartmentStationId { get; }
    public GetBriefingAlarmContract BriefingAlarm { get; }

    /// <summary>
    /// ActionType is always set to Add, and every property is get-only and assigned only in this
    /// constructor.
    /// </summary>
    public BriefingAlarmChangeEvent(Guid missionId, Guid? departmentStationId, GetBriefingAlarmContract getBriefingAlarmContract)
    {
        MissionId = missionId;
        DepartmentStationId = departmentStationId;
        BriefingAlarm = getBriefingAlarmContract;
        ActionType = ActionTypeEnum.Add;
    }
}
