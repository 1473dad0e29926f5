/*
 * Input for setting a press-conference alarm, carrying location text and date.
 */
using System;

namespace DomainServices.Contracts.Maps.Alarms;

public class SetPressConferenceAlarmContract
{
    public string locationString { get; set; }
    public DateTime AlarmDate { get; set; }
}
