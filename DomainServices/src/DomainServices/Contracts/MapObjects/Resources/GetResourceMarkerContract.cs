/*
 * Builds the resource marker for a map from a ResourceMarkerDto plus separately supplied telemetry
 * and a fallback symbol id. Besides copying position, target position, statuses, crew counts,
 * stream flags and links, it derives a crew display string from the counts. Stream information is
 * wrapped into its own contract. The getter-only staff members are recomputed on each read, so
 * changing the counts or IsNominalStaff changes CalculatedStaff.
 */
using Newtonsoft.Json;
using Common.Enums.EntityEnums;
using Common.JsonExt;
using DomainServices.Contracts.Mission.Resources.Streams;
using DomainServices.Dto.Resources;

namespace DomainServices.Contracts.MapObjects.Resources;

// Represents a map marker for a resource (s).
public class GetResourceMarkerContract
{
    public Guid ResourceId { get; set; }
    public Guid MissionResourceId { get; set; }
    public Guid? SymbolId { get; set; }
    public string Name { get; set; }
    public string RadioCall { get; set; }
    public double? MapLongitude { get; set; }
    public double? MapLatitude { get; set; }
    public ResourceDataSourceEnum? MapPositionSource { get; set; }
    public DateTime? MapPositionDate { get; set; }
    public string MapAddress { get; set; }
    public double? TargetMapLongitude { get; set; }
    public double? TargetMapLatitude { get; set; }
    public double MarkerRotationAngle { get; set; }

    public FMSResourceStatusEnum? FMSStatusEnum { get; set; }

    public int ActualResourceLeaderCount { get; set; }

    public int ActualGroupLeaderCount { get; set; }

    public int ActualStaffCount { get; set; }

    public int ActualScbaCount { get; set; }

    public bool IsNominalStaff { get; set; }


    /// <summary>
    /// Prefix for staff count, shows '(' if staff is nominal
    /// </summary>
    public string StaffPrefix => IsNominalStaff ? "(" : string.Empty;

    /// <summary>
    /// Example: counts 1, 2 and 6 give "1/2/6", or "(1/2/6)" when IsNominalStaff is true.
    /// ActualScbaCount is not part of this string.
    /// </summary>
    public string CalculatedStaff => StaffPrefix + ActualResourceLeaderCount + "/" + ActualGroupLeaderCount + "/" + ActualStaffCount + StaffSufix;

    /// <summary>
    /// Suffix for staff count, shows ')' if staff is nominal
    /// </summary>
    public string StaffSufix => IsNominalStaff ? ")" : string.Empty;

    public string SymbolLabel { get; set; }

    public string SymbolBrush { get; set; }

    public bool IsVisibleOnMap { get; set; }

    public ResourceStreamBasicContract StreamBasicInformation { get; set; }

    public Guid? OrganogramAreaId { get; set; }

    public ResourceMissionStatusEnum ResourceMissionStatus { get; set; }

    public bool Readonly { get; set; }

    public string TelemetryId { get; set; }

    
    public string ResourceType { get; set; }

    public ResourceTelemetryContract Telemetry { get; set; }

    public ResourceServicesEnum ServiceType { get; set; }

    [JsonConverter(typeof(JsonStringForceConverter))]
    public string Links { get; set; }

    public DateTime Date { get; set; }

    /// <summary>
    /// Leaves everything at defaults, so SymbolId, Telemetry and StreamBasicInformation are null.
    /// </summary>
    public GetResourceMarkerContract() { }

    /// <summary>
    /// Telemetry is taken as a parameter instead of from the dto, and defaultSymbolId fills in when
    /// the dto has no symbol. A null dto throws ArgumentNullException.
    /// </summary>
    public GetResourceMarkerContract(
        ResourceMarkerDto dto,
        ResourceTelemetryContract telemetry,
        Guid? defaultSymbolId)
    {
        if (dto == null)
        {
            throw new ArgumentNullException(nameof(dto));
        }

        ResourceId = dto.ResourceId;
        // Example: a dto SymbolId of null with defaultSymbolId G gives SymbolId G. If both are
        // null, SymbolId stays null.
        SymbolId = dto.SymbolId ?? defaultSymbolId;
        Name = dto.Name;
        RadioCall = dto.RadioCall;
        MapLongitude = dto.MapLongitude;
        MapLatitude = dto.MapLatitude;
        TargetMapLongitude = dto.TargetMapLongitude;
        TargetMapLatitude = dto.TargetMapLatitude;
        MapAddress = dto.MapAddress;
        MarkerRotationAngle = dto.MarkerRotationAngle;
        FMSStatusEnum = dto.FMSStatusEnum;
        ActualResourceLeaderCount = dto.ActualResourceLeaderCount;
        ActualGroupLeaderCount = dto.ActualGroupLeaderCount;
        ActualStaffCount = dto.ActualStaffCount;
        ActualScbaCount = dto.ActualScbaCount;
        SymbolLabel = dto.SymbolLabel;
        SymbolBrush = dto.SymbolBrush;
        IsVisibleOnMap = dto.IsVisibleOnMap;
        // The stream flags are rebuilt as a new ResourceStreamBasicContract that also carries the
        // dto's ResourceId. A null stream block stays null.
        StreamBasicInformation = dto.StreamBasicInformation != null
            ? new ResourceStreamBasicContract()
            {
                IsSSR = dto.StreamBasicInformation.IsSSR,
                IsStarted = dto.StreamBasicInformation.IsStarted,
                HasAnyStreamUrl = dto.StreamBasicInformation.HasAnyStreamUrl,
                ResourceId = dto.ResourceId
            }
            : null;
        OrganogramAreaId = dto.OrganogramAreaId;
        ResourceMissionStatus = dto.ResourceMissionStatus;
        MissionResourceId = dto.MissionResourceId;
        Readonly = dto.Readonly;
        TelemetryId = dto.TelemetryId;
        ResourceType = dto.ResourceType;
        // The telemetry object is stored by reference as given and may be null.
        Telemetry = telemetry;
        ServiceType = dto.ServiceType;
        IsNominalStaff = dto.IsNominalStaff;
        Date = dto.Date;
        Links = dto.Links;
        MapPositionDate = dto.MapPositionDate;
        MapPositionSource = dto.MapPositionSource;
    }
}
