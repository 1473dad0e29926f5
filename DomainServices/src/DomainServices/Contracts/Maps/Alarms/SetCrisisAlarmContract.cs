/*
 * Input for setting a crisis alarm, carrying its date and crisis alarm type.
 */
using Common.Enums.EntityEnums;
using System;
using DomainModel.Enums;

namespace DomainServices.Contracts.Maps.Alarms;

public class SetCrisisAlarmContract
{
    public DateTime AlarmDate { get; set; }
    public CrisisAlarmEnum AlarmType { get; set; }
}
