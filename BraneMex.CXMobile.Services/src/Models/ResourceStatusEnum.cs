/*
 * Defines three int-backed resource status enums; only the last one carries Description
 * attributes, from System.ComponentModel, as a label for each value.
 */
using System.ComponentModel;

namespace BraneMex.CXMobile.Services.Models;

/// <summary>
/// Values start at 1, so default(ResourceWorkingStatusEnum), which is 0, matches no named member.
/// </summary>
public enum ResourceWorkingStatusEnum : int
{			
    Dispatch = 1,
    OnMarch = 2,
    Available = 3,
    Alarmed = 4,
    Planned = 5,
    Break = 6,
    Sleeping = 7,
    OnPhone = 8,
    Finished = 9,
    Defect = 10,
    InMission = 11,
    InStaging = 12

}

/// <summary>
/// Also starts at 1, leaving 0 unnamed.
/// </summary>
public enum ResourceMissionStatusEnum : int
{			
    Available = 1,
    Staging = 2,
    Mission = 3,
    Finished = 4
}

public enum InMissionFmsStatusEnum : int
{
    [Description("Notfall")]
    Status0 = 0,
    [Description("Verfuegbar auf Funk")]
    Status1 = 1,
    [Description("Auf Wache")]
    Status2 = 2,
    [Description("Auf dem Weg")]
    Status3 = 3,
    [Description("An der Einsatzstelle")]
    Status4 = 4,
    [Description("Sprechwunsch")]
    Status5 = 5,
    [Description("Nicht einsatzbereit")]
    Status6 = 6,
    /// <summary>
    /// Status7 and Status8 share this label, so a label cannot be mapped back to one value.
    /// </summary>
    [Description("Bedingt Einsatzbereit")]
    Status7 = 7,
    [Description("Bedingt Einsatzbereit")]
    Status8 = 8,
    [Description("Aufgenommen")]
    Status9 = 9
}
