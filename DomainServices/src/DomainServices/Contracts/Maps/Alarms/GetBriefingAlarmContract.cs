/*
 * Read shape of a briefing alarm, holding only its date.
 */
using System;

namespace DomainServices.Contracts.Maps.Alarms;

public class GetBriefingAlarmContract
{
    public DateTime AlarmDate { get; set; }
}
