/*
 * Snapshot of an area's values at one moment, stored as its own row and linked back to the live
 * area through OrganogramAreaId. OrganogramArea.GetHistoryEntity fills it, but that method leaves
 * the speed-dial fields, SortingIndex and DeleteDate unset. Unlike the live area, map position has
 * public setters here, so a snapshot can be written directly without SetMapPosition.
 */
using Common.Attributes;
using Common.Enums.EntityEnums;
using Common.Interfaces;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites;

[Table(nameof(OrganogramAreaHistory))]
public class OrganogramAreaHistory : SitedEntity, IDeletableEntity
{
    public OrganogramAreaTypeEnum? Type { get; set; }
    public string StagingLeadingChannel { get; set; }
    public int? StagingLeadingChannelSpeedDial { get; set; }
    public string SectorLeadingChannel { get; set; }
    public int? SectorLeadingChannelSpeedDial { get; set; }
    public string SymbolLabel { get; set; }
    public string Abbreviation { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public string Email { get; set; }
    public string RadioCall { get; set; }
    public string RadioChannel { get; set; }
    public int? RadioChannelSpeedDial { get; set; }
    public bool IsVisibleOnMap { get; set; }
    public double? MapLongitude { get; set; }
    public double? MapLatitude { get; set; }
    public string MapAddress { get; set; }
    public double MarkerRotationAngle { get; set; }
    /// <summary>
    /// Carries the deletion-flag attribute like the live area, yet the snapshot method does not
    /// copy the area's own DeleteDate into it.
    /// </summary>
    [DeletedFlag]
    public DateTime? DeleteDate { get; set; }
    public int ActualResourceLeader { get; set; }
    public int ActualGroupLeader { get; set; }
    public int ActualStaff { get; set; }
    public string Leader { get; set; }

    /// <summary>
    /// Non-nullable, so every history row belongs to one area.
    /// </summary>
    public Guid OrganogramAreaId { get; set; }
    [Newtonsoft.Json.JsonIgnore]
    public OrganogramArea OrganogramArea { get; set; }

    /// <summary>
    /// Parent at snapshot time; the explicit ForeignKey keeps this second link to OrganogramArea
    /// apart from the OrganogramAreaId link above.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore]
    [ForeignKey(nameof(ParentArea))]
    public Guid? ParentAreaId { get; set; }
    [Newtonsoft.Json.JsonIgnore]
    public OrganogramArea ParentArea { get; set; }

    [Newtonsoft.Json.JsonIgnore]
    [ForeignKey(nameof(DepartmentStation))]
    public Guid? DepartmentStationId { get; set; }
    [Newtonsoft.Json.JsonIgnore]
    public DepartmentStation DepartmentStation { get; set; }

    [Newtonsoft.Json.JsonIgnore]
    [ForeignKey(nameof(Symbol))]
    public Guid? SymbolId { get; set; }
    [Newtonsoft.Json.JsonIgnore]
    public Symbol Symbol { get; set; }

    public int? SortingIndex { get; set; }
}
