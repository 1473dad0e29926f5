/*
 * Holds three independent mission data shapes. The first is a flat mission record with timing,
 * address, map position, state, priority and parent or sub-mission fields. The second is a job
 * item for ending a share, keyed by its site id. The third pairs one mission identifier with its
 * child identifiers.
 */
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Administration.MissionPriorities;
using DomainServices.Contracts.Missions;
using DomainServices.Dto.HostedServices;

namespace Dto.Missions;

public class GetMissionListHeatMapDto
{
    public Guid Id { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime? EndDate { get; set; }
    public int? YearId { get; set; }
    public string DispatchNumber { get; set; }
    public string AlarmKeyword { get; set; }
    public string AlarmDefinition { get; set; }
    public string AlarmDetail { get; set; }
    public MissionTypeContract MissionType { get; set; }
    public MissionCategoryEnum MissionCategory { get; set; }
    public MissionMapVisibleTypeEnum MissionMapVisibleType { get; set; }
    public bool IsLocked { get; set; }
    public double? MapLatitude { get; set; }
    public double? MapLongitude { get; set; }
    public string MapAddress { get; set; }
    /// <summary>
    /// Properties with internal setters can be assigned only by code in this assembly; other
    /// assemblies can only read them.
    /// </summary>
    public string Creator { get; internal set; }
    public string HistoryInformation { get; internal set; }
    public DateTime? UpdateDate { get; internal set; }
    public Guid CreatorUserId { get; internal set; }
    public Guid? MainDepartmentStationId { get; set; }
    public string MainDepartmentStation { get; internal set; }
    public string Street { get; internal set; }
    public string StreetNumber { get; internal set; }
    public string City { get; internal set; }
    public string PostCode { get; internal set; }
    public string District { get; internal set; }
    public MissionPriorityContract Priority { get; internal set; }
    public bool IsDeleted { get; set; }
    public bool IsElsTakenover { get; set; }
    public bool CanShare { get; set; }
    public DateTime? SimulationStartDate { get; set; }
    public DateTime DateCreated { get; internal set; }
    public DateTime DateModified { get; internal set; }
    public MissionStateContract MissionState { get; set; }
    /// <summary>
    /// Nothing in this class keeps ParentMissionId consistent with the isParentMission and
    /// isSubMission flags below; each is set on its own.
    /// </summary>
    public Guid? ParentMissionId { get; set; }
    public bool isParentMission { get; set; }
    public bool isSubMission { get; set; }
}

public class MissionEndShareDto : BaseJobItemDto
{
    public MissionEndShareDto(Guid siteId)
       : base(siteId)
    {
    }

    /// <summary>
    /// Uses the site id handed to the constructor as this item's key, so two items for the same
    /// site share one key.
    /// </summary>
    public override Guid GetKeyId()
    {
        return SiteId;
    }
}

/// <summary>
/// ChildMissions starts as an empty list, so a new instance can be added to without a null check.
/// </summary>
public class SharedChildMissionsDto
{
    /// <summary>
    /// Incident identifier
    /// </summary>
    public string Mission { get; set; }

    /// <summary>
    /// Incident sub identifier
    /// </summary>
    public List<string> ChildMissions { get; set; } = new List<string>();
}
