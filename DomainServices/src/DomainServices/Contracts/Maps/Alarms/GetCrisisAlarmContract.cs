/*
 * Read shape of a crisis alarm, holding its date and crisis alarm type.
 */
using Common.Enums.EntityEnums;
using System;
using DomainModel.Enums;

namespace DomainServices.Contracts.Maps.Alarms;

public class GetCrisisAlarmContract
{
    public DateTime AlarmDate { get; set; }
    public CrisisAlarmEnum AlarmType { get; set; }
}
