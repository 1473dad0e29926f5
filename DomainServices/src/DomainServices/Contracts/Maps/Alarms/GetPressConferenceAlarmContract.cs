/*
 * Read shape of a press-conference alarm, holding location text and date.
 */
using System;

namespace DomainServices.Contracts.Maps.Alarms;

public class GetPressConferenceAlarmContract
{
    public string locationString { get; set; }
    public DateTime AlarmDate { get; set; }
}
