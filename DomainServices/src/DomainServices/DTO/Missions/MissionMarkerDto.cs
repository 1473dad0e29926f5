/*
 * Flat record of a mission for map display, covering position and rotation, dispatch and alarm
 * details, address and district, object, timing, priority, reporter, state, category and an
 * opened-by-user flag.
 */
using System;
using Common.Enums.EntityEnums;

namespace DomainServices.Dto.Missions;

public class MissionMarkerDto
{
    public Guid MissionId { get; set; }
    /// <summary>
    /// The coordinates are not nullable, unlike in DamageMarkerDto, so an unset position reads as
    /// zero.
    /// </summary>
    public double MapLongitude { get; set; }
    public double MapLatitude { get; set; }
    public string? MapAddress { get; set; }
    public double MarkerRotationAngle { get; set; }
    public string? DispatchNumber { get; set; }
    public string? AlarmKeyword { get; set; }
    public string? AlarmDefinition { get; set; }
    public string? AlarmDetail { get; set; }
    public MissionTypeEnum MissionType { get; set; }
    public string? Street { get; set; }
    public string? StreetNumber { get; set; }
    public string? PostCode { get; set; }
    public string? City { get; set; }
    public Guid? DistrictId { get; set; }
    public string? DistrictName { get; set; }
    public string? ObjectName { get; set; }
    /// <summary>
    /// A string identifier that is separate from the Guid MissionId.
    /// </summary>
    public string ObjectId { get; set; }
    public DateTime StartDate { get; set; }
    /// <summary>
    /// Null while no end is set; StartDate is always present.
    /// </summary>
    public DateTime? EndDate { get; set; }
    /// <summary>
    /// Kept as free text rather than a TimeSpan.
    /// </summary>
    public string? ExpectedOperationDuration { get; set; }
    public Guid? PriorityId { get; set; }
    public string? PriorityName { get; set; }
    public string? ReporterContactPerson { get; set; }
    public string? SituationObserved { get; set; }
    public MissionStateEnum MissionState { get; set; }
    public string? Description { get; set; }
    public string? AdditionalInformation { get; set; }
    public MissionCategoryEnum MissionCategory { get; set; }
    public int? YearId { get; set; }
    public bool IsOpenedByUser { get; set; }
}
