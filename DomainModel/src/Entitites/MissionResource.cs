/*
 * Defines the stored mission-resource entity: a resource assigned to a mission, with contact,
 * staffing, symbol, status, FMS timestamp and map-position data, plus navigation properties to
 * related rows. Position and device-communication fields have private setters and change only
 * through the Set methods, which write related fields together. EqualsEntity checks whether the
 * marker-relevant fields match a MissionResourceMarkerHistory row.
 */
using Common.Attributes;
using global::Entitites;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Common.Enums.EntityEnums;
using DomainModel;
using DomainModel.Common;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using Framework.DataAccess.Entities;
using Common.Entities.Interfaces;
using Common.Enums;

namespace DomainModel.Entitites;

/// <summary>
/// Besides the SitedEntity base, the class implements
/// IEquatableEntity&lt;MissionResourceMarkerHistory&gt; through EqualsEntity below, so it is
/// compared against marker snapshots rather than against another MissionResource.
/// </summary>
[LoggableHistoryEntity(LoggableHistoryEntityEnum.MissionResource)]
[Table("MissionResource")]
public class MissionResource : SitedEntity, IDeletableEntity, IEntity, IMapVisibleEntity, IMapMarkerCustomizableEntity, IMissionPartEntity, IExternalTimestampEntity, IHistorySavable, IEquatableEntity<MissionResourceMarkerHistory>
{
    #region Base Entity Fields

    [TemplateIgnoreClone]
    public DateTime? DeleteDate { get; set; }

    #endregion Base Entity Fields

    #region Common Fields

    /// <summary>
    /// Required makes Name mandatory for DataAnnotations validation and gives it a non-nullable
    /// column; the string type alone does not enforce that.
    /// </summary>
    [Required]
    public string Name { get; set; }

    public string? Information { get; set; }

    #region District

    [JsonIgnore]
    public Guid? DistrictId { get; set; }

    [JsonIgnore]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]

    public District? District { get; set; }
    #endregion

    #region ResourceType

    [JsonIgnore]
    public Guid? ResourceTypeId { get; set; }

    [JsonIgnore]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]

    public ResourceType? ResourceType { get; set; }
    #endregion

    #region Map
    public bool IsVisibleOnMap { get; set; }

    public string? MapLinks { get; set; }

    public double MarkerRotationAngle { get; set; }

    #endregion

    #region Contact Info

    public string? Email { get; set; }

    public string? Phone { get; set; }

    public string? Mobile { get; set; }

    public string? RadioCall { get; set; }

    [JsonIgnore]
    public Guid? RadioChannelId { get; set; }

    /// <summary>
    /// NotMapped keeps ChangeSourceEnum out of the database and JsonIgnore keeps it out of JSON, so
    /// it lives only on the in-memory instance and is lost when the entity is reloaded or
    /// serialized.
    /// </summary>
    [NotMapped]
    [JsonIgnore]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]
    public ResourceDataSourceEnum? ChangeSourceEnum { get; set; }


    [JsonIgnore]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]

    public RadioChannel? RadioChannel { get; set; }

    #endregion

    #endregion

    /// <summary>
    /// Starts as an empty list, so items can be added to a newly constructed instance without a
    /// null check.
    /// </summary>
    public List<global::Entitites.MissionEquipmentResource> MissionEquipmentResources { get; set; } = new List<global::Entitites.MissionEquipmentResource>();

    #region Target Position Info
    /// <summary>
    /// Target longitude and latitude can only be written through SetTargetMapPosition, which sets
    /// both from one GeoLocation so they stay paired.
    /// </summary>
    [TemplateIgnoreClone]
    public double? TargetMapLongitude { get; private set; }
    [TemplateIgnoreClone]
    public double? TargetMapLatitude { get; private set; }
    [TemplateIgnoreClone]
    public DateTime? TargetMapPositionDate { get; set; }
    #endregion

    #region Staff Info Fields

    /// <summary>
    /// The Actual counts are nullable here while MissionResourceMarkerHistory uses plain int; see
    /// EqualsEntity for how a null count compares.
    /// </summary>
    public int? ActualGroupLeaderCount { get; set; }

    public int? ActualStaffCount { get; set; }

    public int? ActualResourceLeaderCount { get; set; }

    public int? ActualScbaCount { get; set; }

    public int? MaxGroupLeaderCount { get; set; }

    public int? MaxStaffCount { get; set; }

    public int? MaxResourceLeaderCount { get; set; }

    public int? MaxScbaCount { get; set; }

    #endregion

    #region Symbol Info

    public string? SymbolBrush { get; set; }

    [JsonIgnore]
    public Guid? SymbolId { get; set; }
    [JsonIgnore]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]

    public Symbol? Symbol { get; set; }

    public string? SymbolLabel { get; set; }

    #endregion


    #region MissionActivityBreakMaker
    [TemplateIgnoreClone]
    public DateTime? MissionActivityBreakStart { get; set; }
    [TemplateIgnoreClone]
    public long? MissionActivityBreakDuration { get; set; }
    #endregion


    #region Mission Activity 
    [TemplateIgnoreClone]
    public DateTime? MissionActivityStartDate { get; set; }
    [TemplateIgnoreClone]
    public long? MissionActivityDuration { get; set; }
    public int? MaxMissionTimeInMinutes { get; set; }
    #endregion

    /// <summary>
    /// ResourceId and MissionId are non-nullable Guids, so every row must point to both a Resource
    /// and a Mission.
    /// </summary>
    [JsonIgnore]
    public Guid ResourceId { get; set; }

    [JsonIgnore]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]

    public Resource Resource { get; set; }
    [JsonIgnore]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]

    public Guid MissionId { get; set; }
    [JsonIgnore]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]

    public Mission Mission { get; set; }

    #region Type

    public bool IsTransportResource { get; set; }

    public bool IsDoctorResource { get; set; }

    public bool IsGroupingResource { get; set; }

    #endregion

    #region Mission Resource History

    /// <summary>
    /// Like ChangeSourceEnum, HistoryInformation is neither stored nor serialized and exists only
    /// on the in-memory object.
    /// </summary>
    [NotMapped]
    [JsonIgnore]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]
    public string? HistoryInformation { get; set; }

    #endregion

    #region CopyPreperation
    #region Grouping

    /// <summary>
    /// GroupingMissionResourceId and GroupingMissionResource point to another MissionResource,
    /// which makes the table self-referencing; the nullable id lets a resource stand outside any
    /// group.
    /// </summary>
    [JsonIgnore]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]

    public Guid? GroupingMissionResourceId { get; set; }
    [JsonIgnore]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]

    public MissionResource? GroupingMissionResource { get; set; }

    #endregion

    public bool IsGroupLeadingResource { get; set; }

    #region Status Fields

    /// <summary>
    /// Each status and its date are independent setters, so changing a status does not update
    /// ResourceMissionStatusEnumDate or ResourceWorkingStatusEnumDate; callers must set the date
    /// themselves.
    /// </summary>
    public ResourceMissionStatusEnum ResourceMissionStatusEnum { get; set; }

    [TemplateIgnoreClone]
    public DateTime? ResourceMissionStatusEnumDate { get; set; }

    public ResourceWorkingStatusEnum ResourceWorkingStatusEnum { get; set; }

    [TemplateIgnoreClone]
    public DateTime? ResourceWorkingStatusEnumDate { get; set; }

    #endregion
    #endregion
    #region Planned Arrival Time 
    [TemplateIgnoreClone]
    public TimeSpan? PlannedArrivalTime { get; set; }

    public Guid? ResourceGroupTemplateId { get; set; }

    #endregion

    [JsonIgnore]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]

    public Guid? OrganogramAreaId { get; set; }

    [JsonIgnore]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]

    public OrganogramArea? OrganogramArea { get; set; }

    public bool IsOrganogramAreaLeadingResource { get; set; }

    public DateTime? ExternalTimestamp { get; set; }

    #region History Info
    public DateTime? AlarmDate { get; set; }
    #endregion

    #region FMS Info

    public FMSResourceStatusEnum? InMissionFMSStatusEnum { get; set; }

    [TemplateIgnoreClone]
    public DateTime? InMissionFMSStatusDate { get; set; }

    #region HELS

    [TemplateIgnoreClone]
    public DateTime? FMSStatusMarch { get; set; }

    [TemplateIgnoreClone]
    public DateTime? FMSStatusArrived { get; set; }

    [TemplateIgnoreClone]
    public DateTime? FMSStatusFinished { get; set; }

    [TemplateIgnoreClone]
    public DateTime? FMSStatusStation { get; set; }
    #endregion

    #endregion

    #region Resource Device
    /// <summary>
    /// Both device-communication fields have private setters and are written together only by
    /// SetLatestResourceCommunicationWithDevice.
    /// </summary>
    [TemplateIgnoreClone]
    public DateTime? LatestCommunicationDateWithDevice { get; private set; }
    [TemplateIgnoreClone]
    public string? LatestResourceDeviceMonitoringId { get; private set; }

    /// <summary>
    /// Overwrites the stored values unconditionally; it does not check whether dateTime is later
    /// than the current LatestCommunicationDateWithDevice.
    /// </summary>
    public void SetLatestResourceCommunicationWithDevice(DateTime dateTime, string monitoringId)
    {
        LatestCommunicationDateWithDevice = dateTime;
        LatestResourceDeviceMonitoringId = monitoringId;
    }

    #endregion

    [JsonIgnore]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]

    public ResourceGroupTemplate? ResourceGroupTemplate { get; set; }
    [JsonIgnore]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]

    public IList<MissionResourceMarkerHistory>? MissionResourceMarkerHistory { get; set; }

    [JsonIgnore]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]

    public IList<MissionResourcePersonnel>? MissionResourcePersonnel { get; set; }
    [JsonIgnore]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]

    public IList<MissionResource>? GroupMembers { get; set; }
    [JsonIgnore]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]

    public IList<MissionResourceStaticMapPosition>? MissionResourceStaticMapMarkerPositions { get; set; }
    [JsonIgnore]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]

    public MissionResourceSSRData? MissionResourceSSRData { get; set; }
    [JsonIgnore]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]

    public ICollection<MissionResourceDevice>? MissionResourceDevices { get; set; }

    #region MapARD

    public string? MissionAssignmentCode { get; set; }

    [TemplateIgnoreClone]
    public DateTime? MapPositionDate { get; private set; }

    /// <summary>
    /// MapPositionSource is a non-nullable enum, so it holds the enum's default zero value until
    /// the three-argument SetMapPosition runs, while MapPositionDate stays null until then.
    /// </summary>
    [TemplateIgnoreClone]
    public ResourceDataSourceEnum MapPositionSource { get; private set; }

    /// <summary>
    /// MapLongitude, MapLatitude and MapAddress are set only through the SetMapPosition overloads.
    /// </summary>
    public double? MapLongitude { get; private set; }

    public double? MapLatitude { get; private set; }

    public string? MapAddress { get; private set; }

    public string? TelemetryId { get; set; }

    public Guid? AwareMappingId { get; set; }

    public bool HasFmsHistory { get; set; } = false;

    /// <summary>
    /// Writes coordinates and address through the one-argument overload, then records the source
    /// and date. With a null geoLocation, source and date are still updated and the coordinates
    /// take the values of GeoLocation.Empty.
    /// </summary>
    public void SetMapPosition(GeoLocation? geoLocation, ResourceDataSourceEnum mapPositionSource, DateTime mapPositionDate)
    {
        SetMapPosition(geoLocation);
        MapPositionSource = mapPositionSource;
        MapPositionDate = mapPositionDate;
    }

    /// <summary>
    /// Deconstructs the location into longitude, latitude and address, discards the fourth element,
    /// and leaves MapPositionSource and MapPositionDate untouched. A null argument falls back to
    /// GeoLocation.Empty instead of throwing.
    /// </summary>
    public void SetMapPosition(GeoLocation? geoLocation)
    {
        (var mapLongitude, var mapLatitude, var mapAddress, _) = geoLocation ?? GeoLocation.Empty;
        MapLongitude = mapLongitude;
        MapLatitude = mapLatitude;
        MapAddress = mapAddress;
    }

    /// <summary>
    /// Keeps only longitude and latitude and discards the address. positionDate is stored as given,
    /// so passing null clears TargetMapPositionDate.
    /// </summary>
    public void SetTargetMapPosition(GeoLocation? geoLocation, DateTime? positionDate)
    {
        (var mapLongitude, var mapLatitude, _, _) = geoLocation ?? GeoLocation.Empty;
        TargetMapLongitude = mapLongitude;
        TargetMapLatitude = mapLatitude;
        TargetMapPositionDate = positionDate;
    }

    #endregion


    /// <summary>
    /// Compares ten fields that a marker snapshot also keeps, and ignores map position,
    /// MissionResourceId and everything else. The Actual counts are int? here and int on the
    /// snapshot, so lifted equality applies: an ActualStaffCount of null against a snapshot value
    /// of 0 gives false. MarkerRotationAngle uses exact double equality, strings compare ordinally,
    /// and a null other returns false.
    /// </summary>
    public bool EqualsEntity(MissionResourceMarkerHistory? other)
    {
        if (other == null) return false;

        return this.Name == other.Name &&
               this.IsVisibleOnMap == other.IsVisibleOnMap &&
               this.MarkerRotationAngle == other.MarkerRotationAngle &&
               this.ActualResourceLeaderCount == other.ActualResourceLeaderCount &&
               this.ActualGroupLeaderCount == other.ActualGroupLeaderCount &&
               this.ActualStaffCount == other.ActualStaffCount &&
               this.ActualScbaCount == other.ActualScbaCount &&
               this.SymbolLabel == other.SymbolLabel &&
               this.SymbolBrush == other.SymbolBrush &&
               this.SymbolId == other.SymbolId;
    }
}
