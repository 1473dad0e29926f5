/*
 * Input for setting a briefing alarm, carrying only the date.
 */
using System;

namespace DomainServices.Contracts.Maps.Alarms;

public class SetBriefingAlarmContract
{
    public DateTime AlarmDate { get; set; }
}
