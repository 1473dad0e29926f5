/*
 * Change event announcing a press-conference alarm for a mission, with the alarm contract as its
 * payload.
 */
using DomainModel.ChangeEvents;
using Common.Enums.EntityEnums;
using System;
using DomainServices.Contracts.Maps.Alarms;

namespace DomainServices.Contracts.Maps.Alarms.ChangeEvents;

public class PressConferenceAlarmChangeEvent : ChangeEventBase
{
    public Guid MissionId { get; }
    public GetPressConferenceAlarmContract PressConferenceAlarm { get; }

    /// <summary>
    /// Sets ActionType to Add for every instance and stores the payload as given, without a null
    /// check.
    /// </summary>
    public PressConferenceAlarmChangeEvent(Guid missionId, GetPressConferenceAlarmContract getPressConferenceAlarmContract)
    {
        MissionId = missionId;
        PressConferenceAlarm = getPressConferenceAlarmContract;
        ActionType = ActionTypeEnum.Add;
    }
}
