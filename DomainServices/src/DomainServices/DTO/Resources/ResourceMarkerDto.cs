/*
 * Map marker data for a mission resource. The full constructor copies identity, symbol, FMS and
 * staff data from the mission resource and its Resource, and wraps the stream state in a
 * ResourceStreamBasicDto. It takes alarm state, orientation and telemetry JSON from its caller.
 * Position comes from one of two sources, chosen by isMapSupportingGeolocation: the live resource
 * and mission resource fields, or the static map position record.
 */
using System;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Dto.Resources.Streams;
using Newtonsoft.Json;

namespace DomainServices.Dto.Resources;

public class ResourceMarkerDto
{

    public ResourceMarkerDto()
    {
    }

    /// <summary>
    /// mr.Resource is read without a null check and must be loaded. mr.Mission,
    /// mr.MissionResourceSSRData and mrsp may be null.
    /// </summary>
    public ResourceMarkerDto(MissionResource mr, MissionResourceStaticMapPosition mrsp, bool hasAlarmState,
        bool hasAnyStreamUrl, double? roll, double? pitch, double? yaw, string telemetryDataJson, bool isMapSupportingGeolocation)
    {
        ResourceId = mr.ResourceId;
        MissionResourceId = mr.Id;
        SymbolId = mr.SymbolId;
        Name = mr.Name;
        RadioCall = mr.RadioCall;
        TelemetryId = mr.Resource.TelemetryId;
            
        FMSStatusEnum = mr.InMissionFMSStatusEnum;
          
        // A missing actual count falls back to the resource's nominal count. For example, with
        // ActualStaffCount null and NominalStaffCount 6 the result is 6, while an actual value of
        // 0 stays 0.
        ActualResourceLeaderCount = mr.ActualResourceLeaderCount ?? mr.Resource.NominalResourceLeaderCount;
        ActualGroupLeaderCount = mr.ActualGroupLeaderCount ?? mr.Resource.NominalGroupLeaderCount;
        ActualStaffCount = mr.ActualStaffCount ?? mr.Resource.NominalStaffCount;
        ActualScbaCount = mr.ActualScbaCount ?? mr.Resource.NominalScbaCount;
            
        SymbolLabel = mr.SymbolLabel;
        SymbolBrush = mr.SymbolBrush;
        // IsStarted is true only when SSR data exists and its search has started.
        StreamBasicInformation = new ResourceStreamBasicDto
        {
            IsSSR = mr.Resource.IsSSR,
            IsStarted = mr.MissionResourceSSRData != null && mr.MissionResourceSSRData.IsSearchStarted,
            HasAnyStreamUrl = hasAnyStreamUrl
        };
        OrganogramAreaId = mr.OrganogramAreaId;
        ResourceMissionStatus = mr.ResourceMissionStatusEnum;
        // The lifted comparison yields false when Mission or its EndDate is null, so a mission
        // with no end date is not read-only. It becomes read-only once EndDate is earlier than the
        // current UTC time.
        Readonly = mr.Mission?.EndDate < DateTime.UtcNow;
        ResourceType = mr.Resource.ResourceType?.Type;

        HasAlarmState = hasAlarmState;
        TelemetryDataJson = telemetryDataJson;
        Roll = roll;
        Pitch = pitch;
        Yaw = yaw;
        ServiceType = mr.Resource.ServiceType;
        Station = mr.Resource.Station;
        Date = mr.DateModified;
        Links = mr.MapLinks;

        // With geolocation support, position, target, rotation and visibility come from the
        // resource and the mission resource, and the constructor returns before reaching the
        // static branch.
        if (isMapSupportingGeolocation)
        {
            MapLongitude = mr.Resource.MapLongitude;
            MapLatitude = mr.Resource.MapLatitude;
            MapAddress = mr.Resource.MapAddress;
            TargetMapLongitude = mr.TargetMapLongitude;
            TargetMapLatitude = mr.TargetMapLatitude;
            MarkerRotationAngle = mr.MarkerRotationAngle;
            IsVisibleOnMap = mr.IsVisibleOnMap;
            return;
        }

        // Otherwise the static map position is used and no target is set. When mrsp is null, the
        // coordinates and address are null, rotation is 0 and the marker is hidden.
        MapLongitude = mrsp?.MapLongitude;
        MapLatitude = mrsp?.MapLatitude;
        MapAddress = mrsp?.MapAddress;
        TargetMapLongitude = null;
        TargetMapLatitude = null;
        MarkerRotationAngle = mrsp?.MarkerRotationAngle ?? 0;
        IsVisibleOnMap = mrsp?.IsVisibleOnMap ?? false;
    }

    public Guid ResourceId { get; set; }
    public Guid MissionResourceId { get; set; }
    public Guid? SymbolId { get; set; }
    public string Name { get; set; }
    public string RadioCall { get; set; }

    public double? MapLongitude { get; set; }
    public double? MapLatitude { get; set; }
    public string MapAddress { get; set; }
    public DateTime? MapPositionDate { get; set; }

    public double? TargetMapLongitude { get; set; }
    public double? TargetMapLatitude { get; set; }
    public double MarkerRotationAngle { get; set; }
    public bool IsVisibleOnMap { get; set; }

    public FMSResourceStatusEnum? FMSStatusEnum { get; set; }

    public int ActualResourceLeaderCount { get; set; }
    public int ActualGroupLeaderCount { get; set; }
    public int ActualStaffCount { get; set; }
    public int ActualScbaCount { get; set; }

    public string SymbolLabel { get; set; }
    public string SymbolBrush { get; set; }

    public Streams.ResourceStreamBasicDto StreamBasicInformation { get; set; }

    public Guid? OrganogramAreaId { get; set; }
    public ResourceMissionStatusEnum ResourceMissionStatus { get; set; }
    public bool Readonly { get; set; }

    public string TelemetryId { get; set; }
    public string ResourceType { get; set; }

    public bool HasAlarmState { get; set; }
    public string TelemetryDataJson { get; set; }

    public double? Roll { get; set; }
    public double? Pitch { get; set; }
    public double? Yaw { get; set; }

    /// <summary>
    /// The constructor never sets IsNominalStaff, MapPositionDate or MapPositionSource, so they
    /// keep false, null and Manual.
    /// </summary>
    public bool IsNominalStaff { get; set; }

    public ResourceServicesEnum ServiceType { get; set; }
    public string Station { get; set; }

    public DateTime Date { get; set; }

    [JsonConverter(typeof(global::Common.JsonExt.JsonStringForceConverter))]
    public string Links { get; set; }

    public ResourceDataSourceEnum? MapPositionSource { get; set; } = ResourceDataSourceEnum.Manual;
}
