/*
 * Holds one SCBA event row for a report: event info, alarm, tank pressure, remaining time,
 * timestamps, mission start and finish, team state and notes, target area and person. Times are
 * preformatted strings, while pressure and remaining time are nullable numbers, so missing
 * readings stay null.
 */
using System;

namespace DomainServices.Dto.Reports;

public class ScbaItemReportDto
{
    public string EventInfo { get; set; }
    public string MissionEventAlarm { get; set; }
    public float? MissionEventTankPressure { get; set; }
    public int? MIssionEventTimeRemaining { get; set; }
    public string MissionEventTimestamp { get; set; }

    public string MissionFinishTime { get; set; }

    public Guid MissionId { get; set; }

    public string MissionInfo { get; set; }

    public string MissionStartTime { get; set; }

    public string MissionStateTeamState { get; set; }

    public string MIssionStateTimeStamp { get; set; }

    /// <summary>
    /// Nullable, so a row may have no target area, in which case its timestamp string may be empty
    /// as well.
    /// </summary>
    public Guid? MissionTargetAreaId { get; set; }
    public string MissionTargetAreaTimestamp { get; set; }
    public string MissionTeamNotes { get; set; }

    public string PersonFirstName { get; set; }

    public Guid? PersonId { get; set; }
}
