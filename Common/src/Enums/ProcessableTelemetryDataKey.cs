/*
 * Telemetry keys numbered 1 to 5, whose Description text repeats each member name exactly.
 */
using System.ComponentModel;

namespace Common.Enums;

public enum ProcessableTelemetryDataKey
{
    [Description("AlarmState")]
    AlarmState = 1,

    [Description("Roll")]
    Roll,

    [Description("Pitch")]
    Pitch,

    [Description("Yaw")]
    Yaw,

    [Description("VitalDataStatus")]
    VitalDataStatus
}
