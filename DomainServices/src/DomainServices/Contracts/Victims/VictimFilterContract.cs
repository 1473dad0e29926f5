/*
 * Carries the criteria for a paged, sorted victim query. It extends PagedSortContract with
 * VictimOrderOptions as the sort type. It adds one property per filter, mostly boolean flags,
 * nullable values and optional enum collections.
 */
using Common.Enums.EntityEnums;
using Contracts.Material;
using Enums.PagedSort;

namespace DomainServices.Contracts.Victims;

public class VictimFilterContract : PagedSortContract<VictimOrderOptions>
{
    /// <summary>
    /// Starts as an empty list, so callers can add ids or read Count without a null check. The
    /// nullable collections such as GenderAges stay null until set.
    /// </summary>
    public List<Guid> Ids { get; set; } = [];

    public bool IncludeOrganogramAreaMissions { get; set; } = false;
    public string? CurrentMapAddress { get; set; }
    /// <summary>
    /// FoundAtDateStart and FoundAtDateEnd are separate nullable bounds, so either end of the range
    /// can be left open by leaving it null.
    /// </summary>
    public DateTime? FoundAtDateStart { get; set; }
    public DateTime? FoundAtDateEnd { get; set; }
    public string? FoundAtMapAddress { get; set; }
    public IEnumerable<VictimGenderAgeEnum>? GenderAges { get; set; }
    /// <summary>
    /// Like IncludeOrganogramAreaMissions, every boolean flag in this contract defaults to false
    /// unless a caller sets it.
    /// </summary>
    public bool IsFavourite { get; set; }
    public bool IsTransportReady { get; set; }
    public bool IsStateOxygen { get; set; }
    public bool IsStateMonitored { get; set; }
    public bool IsStateIntubated { get; set; }
    public bool IsStateVentilated { get; set; }
    public bool IsStateReanimated { get; set; }
    public bool IsStatePSNV { get; set; }
    public bool IsPatientDecontamination { get; set; }
    public bool IsVehicleDecontamination { get; set; }
    public bool IsStaffDecontamination { get; set; }
    public bool IsChemicalContamination { get; set; }
    public bool IsBiologicalContamination { get; set; }
    public bool IsRadiationContamination { get; set; }
    public bool IsNuclearContamination { get; set; }
    public bool IsLayingPosition { get; set; }
    public bool IsSittingPosition { get; set; }
    public bool IsWalkingPosition { get; set; }
    public bool IsWhellchairPosition { get; set; }
    public bool IsDoctorNeeded { get; set; }
    public bool IsIcuNeeded { get; set; }
    public bool IsIsolationNeeded { get; set; }
    public bool IsReanimationNeeded { get; set; }
    public bool IsMultiMission { get; set; }
    public Guid? MissionId { get; set; }
    public string? SectorName { get; set; }
    public IEnumerable<TimelineLocationSymbolEnum>? TimelineLocationSymbols { get; set; }
    public VictimTransportTypeEnum? TransportType { get; set; }
    public bool IsTransportPriority { get; set; }
    public IEnumerable<VictimTriageEnum>? Triage { get; set; }
    public bool IsChildMissionView { get; set; }
}
