/*
 * Change event announcing a crisis alarm for a mission.
 */
using DomainModel.ChangeEvents;
using Common.Enums.EntityEnums;
using System;
using DomainServices.Contracts.Maps.Alarms;
using DomainModel.Enums;

namespace DomainServices.Contracts.Maps.Alarms.ChangeEvents;

public class CrisisAlarmChangeEvent : ChangeEventBase
{
    public Guid MissionId { get; }
    public GetCrisisAlarmContract CrisisAlarm { get; }

    /// <summary>
    /// Always marks the event as Add, and MissionId and CrisisAlarm are get-only and set only here.
    /// </summary>
    public CrisisAlarmChangeEvent(Guid missionId, GetCrisisAlarmContract getCrisisAlarmContract)
    {
        MissionId = missionId;
        CrisisAlarm = getCrisisAlarmContract;
        ActionType = ActionTypeEnum.Add;
    }
}
