/*
 * Builds the data for the multi-mission overview report: one parent mission, its child missions,
 * and counts of open and finished missions. Each mission row comes from a constructor that copies
 * a Mission entity's dates and texts and formats a year label. It reads department and priority
 * names through navigation properties that may be null, and stores a state string supplied by the
 * caller.
 */
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using Dto.Reports;
using System;
using System.Collections.Generic;

namespace DomainServices.Dto.Reports;

public class MultiMissionOverviewReportDto : BaseReportDto
{
    public MultiMissionOverviewReportMissionDto ParentMission { get; set; }
    public List<MultiMissionOverviewReportMissionDto> ChildMissions { get; set; }

    /// <summary>
    /// These counts are separate properties and are not derived from ChildMissions in this class.
    /// </summary>
    public int MissionOpenCount { get; set; }
    public int MissionFinishedCount { get; set; }
}

public class MultiMissionOverviewReportMissionDto
{
    /// <summary>
    /// The mission argument is dereferenced directly and must not be null. The state string is
    /// stored exactly as passed.
    /// </summary>
    public MultiMissionOverviewReportMissionDto(DomainModel.Entitites.Mission mission, string state)
    {
        StartDate = mission.StartDate;
        EndDate = mission.EndDate;
        // Produces the four-digit start year, then " - ", then YearId; a YearId of 17 gives
        // "<year> - 17". If YearId is null, the label ends with the dash and a space.
        YearId = $"{mission.StartDate:yyyy} - {mission.YearId}";
        // The null-conditional access yields null when no main department station is loaded,
        // rather than throwing; Priority on the last line works the same way.
        Department = mission.MainDepartmentStation?.Name;
        AlarmKeyword = mission.AlarmKeyword;
        AlarmDetail = mission.AlarmDetail;
        Description = mission.Description;
        Address = mission.MapAddress;
        State = state;
        Priority = mission.Priority?.Name;
    }

    public DateTime StartDate { get; set; }
    public DateTime? EndDate { get; set; }
    public string YearId { get; set; }
    public string Department { get; set; }
    public string AlarmKeyword { get; set; }
    public string AlarmDetail { get; set; }
    public string Description { get; set; }
    public string Address { get; set; }
    public string State { get; set; }
    public string Priority { get; set; }
}
