/*
 * Holds one child mission's display data for a mission list as a flat property bag with no logic
 * of its own. GetMissionListContract's constructor creates one for each child DTO through an
 * object initializer. That mapping always sets IsSubMission to true and IsParentMission to false,
 * and uses the parent's share status when the child has none. Instances live in the parent's
 * ChildMissions list rather than being listed on their own.
 */
using System;
using System.Collections.Generic;
using Common.Enums;
using Common.Enums.EntityEnums;
using Contracts.Missions;
using DomainServices.Contracts.Administration.MissionPriorities;

namespace DomainServices.Contracts.Missions;

public class GetChildMissionListContract
{
    public Guid Id { get; set; }
    public int? YearId { get; set; }
    public string DispatchNumber { get; set; }
    public string AlarmKeyword { get; set; }
    public string AlarmDefinition { get; set; }
    public string AlarmDetail { get; set; }
    public string MainDepartmentStation { get; set; }
    public Guid? MainDepartmentStationId { get; set; }
    public MissionPriorityContract Priority { get; set; }
    public EnumContract<MissionTypeEnum> MissionType { get; set; }
    public EnumContract<MissionCategoryAndTypeFlattened> MissionCategoryAndType { get; set; }
    public EnumContract<MissionStateEnum> MissionState { get; set; }
    public EnumContract<MissionStateLabelEnum> StateLabel { get; set; }
    /// <summary>
    /// Internal setter: only code in the same assembly can assign this, as with DateCreated and
    /// DateModified below.
    /// </summary>
    public MissionStateEnum MissionDetailedState { get; internal set; }
    public EnumContract<MissionMapVisibleTypeEnum> MissionMapVisibleType { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime? EndDate { get; set; }
    public bool CanShare { get; set; }
    public bool HasUserInMission { get; set; }
    public double? MapLatitude { get; set; }
    public double? MapLongitude { get; set; }
    public string MapAddress { get; set; }
    public string Creator { get; set; }
    public Guid CreatorUserId { get; set; }
    public string Street { get; set; }
    public string StreetNumber { get; set; }
    public string City { get; set; }
    public string PostCode { get; set; }
    public bool IsParentMission { get; set; }
    public bool IsSubMission { get; set; }
    public bool IsLocked { get; set; }
    public bool IsDeleted { get; set; }
    public bool IsElsTakenover { get; set; }
    public MissionCategoryEnum MissionCategory { get; set; }
    public string District { get; set; }
    public EnumImageContract<MissionShareStatusForUIEnum> ShareStatus { get; set; }
    public EnumImageContract<MissionStateEnum> StateIcon { get; set; }
    public DateTime? SimulationStartDate { get; set; }
    public DateTime DateCreated { get; internal set; }
    public DateTime DateModified { get; internal set; }
    public Guid? ParentMissionId { get; set; }
    /// <summary>
    /// Starts as an empty list, so a new instance exposes an empty sequence; the list mapping
    /// replaces it with the child DTO's histories as given.
    /// </summary>
    public IEnumerable<MissionStateHistoryContract> MissionStateHistories { get; set; } = new List<MissionStateHistoryContract>();
    public string Description { get; set; }

    /// <summary>
    /// Holds only the area's Guid. The list mapping copies q.MissionAsOrganogramArea?.Id, so this
    /// is null when the child has no area, whereas the parent contract keeps the whole
    /// OrganogramArea.
    /// </summary>
    public Guid? MissionAsOrganogramArea { get; set; }
}
