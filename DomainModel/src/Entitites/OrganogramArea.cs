/*
 * Persisted tree node tied to a mission: areas nest through a nullable parent key and carry
 * contact, radio, staffing and map data. Map coordinates and address change only through
 * SetMapPosition, which also sets visibility, so all four are written together. GetHistoryEntity
 * copies part of the current state into a new OrganogramAreaHistory object keyed back to this
 * area. Most navigation properties are kept out of JSON and marked to be skipped by template and
 * takeover cloning, while the DepartmentStationId and SymbolId keys carry no clone marks.
 */
using Common;
using Common.Attributes;
using Common.Enums.EntityEnums;
using Common.Interfaces;
using DomainModel.Common;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites;

[Table(nameof(OrganogramArea))]
public class OrganogramArea : SitedEntity, IDeletableEntity, IMapObjectEntity, IMapVisibleEntity, IGeoLocalizableEntity, IMapMarkerCustomizableEntity, IItemWithParent, IMissionPartEntity, IChangeableExternalIdEntity
{
    public OrganogramAreaTypeEnum? Type { get; set; }
    public string StagingLeadingChannel { get; set; }
    public int? StagingLeadingChannelSpeedDial { get; set; }
    public string SectorLeadingChannel { get; set; }
    public int? SectorLeadingChannelSpeedDial { get; set; }
    public string Mobile { get; set; }
    public string PhoneNumber { get; set; }
    public string Fax { get; set; }
    public string SymbolLabel { get; set; }
    public string Abbreviation { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public string Email { get; set; }
    public string RadioCall { get; set; }
    public string RadioChannel { get; set; }
    public int? RadioChannelSpeedDial { get; set; }
    public int Order { get; set; }
    public bool IsNew { get; set; }

    #region IMapObjectEntity
    public bool IsVisibleOnMap { get; set; }
    public string MapLinks { get; set; }
    /// <summary>
    /// Protected setters on the coordinates and the address keep outside code on the SetMapPosition
    /// path.
    /// </summary>
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]
    public double? MapLongitude { get; protected set; }
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]
    public double? MapLatitude { get; protected set; }
    /// <summary>
    /// A null location falls back to GeoLocation.Empty, so passing null overwrites coordinates,
    /// address and visibility with that value's fields instead of leaving them as they were.
    /// </summary>
    public void SetMapPosition(GeoLocation geoLocation)
    {
        (geoLocation ?? GeoLocation.Empty).Deconstruct(out var longitude, out var latitude, out var address, out var isVisibleOnMap);
        MapLongitude = longitude;
        MapLatitude = latitude;
        MapAddress = address;
        IsVisibleOnMap = isVisibleOnMap;
    }
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]
    public string MapAddress { get; protected set; }
    public double MarkerRotationAngle { get; set; }
    #endregion

    /// <summary>
    /// Skipped by template cloning only; takeover cloning still copies the deletion date.
    /// </summary>
    [TemplateIgnoreClone]
    [DeletedFlag]
    public DateTime? DeleteDate { get; set; }
    public int ActualResourceLeader { get; set; }
    public int ActualGroupLeader { get; set; }
    public int ActualStaff { get; set; }
    public int ActualScba { get; set; }
    public string Leader { get; set; }
    public bool IsHiddenExternally { get; set; }
    public bool IsPlanned { get; set; }

    /// <summary>
    /// At most 250 characters; skipped by template cloning but not by takeover cloning.
    /// </summary>
    [TemplateIgnoreClone]
    [StringLength(250)]
    public string ExternalId { get; set; }

    /// <summary>
    /// Null means the area has no parent, which makes it a root of the tree.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore]    
    [ForeignKey(nameof(ParentArea))]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]
    public Guid? ParentAreaId { get; set; }

#nullable enable
    /// <summary>
    /// Unmapped alias for ParentAreaId: reading or writing either one reads or writes the same
    /// stored column, so no second column exists.
    /// </summary>
    [NotMapped]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]
    public Guid? ParentId { get => ParentAreaId; set => ParentAreaId = value; }
#nullable restore


    [Newtonsoft.Json.JsonIgnore]
    [TemplateIgnoreClone]
	[TakeoverIgnoreClone]
	public OrganogramArea ParentArea { get; set; }

    /// <summary>
    /// Optional, so an area row can exist without a mission.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore]
    [ForeignKey(nameof(Mission))]
    [TemplateIgnoreClone]
	[TakeoverIgnoreClone]
	public Guid? MissionId { get; set; }
    [Newtonsoft.Json.JsonIgnore]
    [TemplateIgnoreClone]
	[TakeoverIgnoreClone]
	public Mission Mission { get; set; }

    [Newtonsoft.Json.JsonIgnore]
    [ForeignKey(nameof(DepartmentStation))]
    public Guid? DepartmentStationId { get; set; }
    [Newtonsoft.Json.JsonIgnore]
    [TemplateIgnoreClone]
	[TakeoverIgnoreClone]
	public DepartmentStation DepartmentStation { get; set; }

    [Newtonsoft.Json.JsonIgnore]
    [ForeignKey(nameof(Symbol))]
    public Guid? SymbolId { get; set; }
    [Newtonsoft.Json.JsonIgnore]
    [TemplateIgnoreClone]
	[TakeoverIgnoreClone]
	public Symbol Symbol { get; set; }

    [Newtonsoft.Json.JsonIgnore]
    [TemplateIgnoreClone]
	[TakeoverIgnoreClone]
	public IList<OrganogramArea> Childrens { get; set; }

    [Newtonsoft.Json.JsonIgnore]
    [TemplateIgnoreClone]
	[TakeoverIgnoreClone]
	public IList<MissionResource> MissionResources { get; set; }

    [Newtonsoft.Json.JsonIgnore]
    [TemplateIgnoreClone]
	[TakeoverIgnoreClone]
	public IList<OrganogramAreaMarkerHistory> Markers { get; set; }

    [Newtonsoft.Json.JsonIgnore]
    [TemplateIgnoreClone]
	[TakeoverIgnoreClone]
	public IList<MissionShareConfiguration> MissionShareConfigurations { get; set; }

    [Newtonsoft.Json.JsonIgnore]
    [TemplateIgnoreClone]
	[TakeoverIgnoreClone]
	public IList<EnforcementTask> EnforcementAreaTasks { get; set; }

    [Newtonsoft.Json.JsonIgnore]
    [TemplateIgnoreClone]
	[TakeoverIgnoreClone]
	public IList<EnforcementContact> EnforcementAreaContacts { get; set; }
    [Newtonsoft.Json.JsonIgnore]
    [TemplateIgnoreClone]
	[TakeoverIgnoreClone]
	public IList<Damage> Damages { get; set; }

    /// <summary>
    /// Unmapped and computed on each read from Name alone: Name "A1" gives true, while null or ""
    /// gives false.
    /// </summary>
    [NotMapped]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]
    public bool IsCopiedFromLastMision => !string.IsNullOrEmpty(this.Name);

    public PoliceOrganogramAreaContactTypeEnum? ContactType1 { get; set; }
    public PoliceOrganogramAreaContactTypeEnum? ContactType2 { get; set; }

    public Guid? MissionAsOrganogramAreaId { get; set; }

    /// <summary>
    /// Second link to Mission, separate from MissionId; InverseProperty pairs it with
    /// Mission.MissionAsOrganogramArea so the two relationships between these types are not mixed
    /// up.
    /// </summary>
    [InverseProperty(nameof(Mission.MissionAsOrganogramArea))] 
    public Mission MissionAsOrganogramArea { get; set; }

    public string Contact1 { get; set; }
    public string Contact2 { get; set; }

    public string TimeAndPlace { get; set; }
    public string? Resources { get; set; }
    public string? MainTask { get; set; }

    public int? SortingIndex { get; set; }

    /// <summary>
    /// Returns a new history object with this area's Id as OrganogramAreaId. Only the listed fields
    /// are copied: the speed-dial numbers, SortingIndex and DeleteDate stay at their defaults in
    /// the snapshot, and Mobile, PhoneNumber, Fax and ActualScba have no counterpart in the history
    /// type.
    /// </summary>
    public OrganogramAreaHistory GetHistoryEntity()
    {
        return new OrganogramAreaHistory
        {
            Abbreviation = Abbreviation,
            ActualGroupLeader = ActualGroupLeader,
            ActualResourceLeader = ActualResourceLeader,
            ActualStaff = ActualStaff,
            DepartmentStationId = DepartmentStationId,
            Description = Description,
            Email = Email,
            IsVisibleOnMap = IsVisibleOnMap,
            Leader = Leader,
            MapAddress = MapAddress,
            MapLatitude = MapLatitude,
            MapLongitude = MapLongitude,
            MarkerRotationAngle = MarkerRotationAngle,
            Name = Name,
            ParentAreaId = ParentAreaId,
            OrganogramAreaId = Id,
            RadioCall = RadioCall,
            RadioChannel = RadioChannel,
            SectorLeadingChannel = SectorLeadingChannel,
            StagingLeadingChannel = StagingLeadingChannel,
            SymbolId = SymbolId,
            SymbolLabel = SymbolLabel,
            Type = Type
        };
    }

    /// <summary>
    /// Unmapped, so the value is never stored and starts as true on each new or loaded instance.
    /// </summary>
    [NotMapped]
    public bool AllowExternalIdChange { get; set; } = true;
}
