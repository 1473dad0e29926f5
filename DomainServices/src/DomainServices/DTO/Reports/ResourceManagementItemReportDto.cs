/*
 * Holds one row of the resource management report, for a single resource or a grouping of
 * resources. It carries personnel and SCBA counts, arrival and duration texts, radio and place
 * details, status and service type as ints, and child rows. Sum is computed on each read, and
 * Children starts empty so rows can nest.
 */
using System.Collections.Generic;

namespace DomainServices.Dto.Reports;

public class ResourceManagementItemReportDto
{
    public string ResourceId { get; set; }
    public string GroupName { get; set; }
    public string GroupRadioInfo { get; set; }
    public bool GroupIsExternal { get; set; }
    public string GroupArrivalTime { get; set; }
    public bool isGroupingResource { get; set; }
    public int ResourceLeader { get; set; }
    public string GroupId { get; set; }
    public int GroupLeader { get; set; }
    public bool IsGroupLeader { get; set; }
    public int Staff { get; set; }
    /// <summary>
    /// Recomputed on every read from Staff, GroupLeader and ResourceLeader, leaving out SCBA. For
    /// example, 6 + 1 + 1 gives 8.
    /// </summary>
    public int Sum => Staff + GroupLeader + ResourceLeader;
    public int SCBA { get; set; }
    public string ArrivalTime { get; set; }
    public string TimeOnStaging { get; set; }
    public string TimeOnMission { get; set; }
    public string TimeOnMissions { get; set; }
    public string TimeTotal { get; set; }
    public string Title { get; set; }
    public string RadioInfo { get; set; }
    public string RadioName { get; set; }
    public bool IsExternal { get; set; }
    public string AvailableName { get; set; }
    public string PlaceAbbreviation { get; set; }
    public string WithoutStagingAssignmentName { get; set; }
    public bool IsLeader { get; set; }
    public string TotalName { get; set; }
    public int ResourceStatus { get; set; }
    public string PlaceName { get; set; }
    public int ServiceType { get; set; }
    /// <summary>
    /// Rows of this same type, so a group row can contain resource rows that nest further. Starts
    /// as an empty list.
    /// </summary>
    public List<ResourceManagementItemReportDto> Children { get; set; } = new List<ResourceManagementItemReportDto>();
    public bool isNominal { get; set; }
}
