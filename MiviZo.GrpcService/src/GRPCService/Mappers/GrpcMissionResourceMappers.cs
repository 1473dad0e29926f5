/*
 * Builds a gRPC mission resource message from a mission resource domain entity, copying its fields
 * one by one and converting ids to strings, dates to protobuf timestamps and the map position
 * source enum to an int.
 */
using MiviZo.GrpcService;
using Google.Protobuf.WellKnownTypes;
using MissionResourceEntity = DomainModel.Entitites.MissionResource;

namespace GRPCService.Mappers;

/// <summary>
/// Holds the entity-to-message conversion as an extension method, so callers can write
/// entity.ToGrpc().
/// </summary>
public static class GrpcMissionResourceMappers
{
    /// <summary>
    /// The entity must not be null, because its properties are read without null checks. Each call
    /// builds and returns a new message.
    /// </summary>
    public static GrpcMissionResource ToGrpc(this MissionResourceEntity entity)
    {
        // Id-like fields such as DistrictId, RadioChannelId and TelemetryId are turned into text
        // with ToString, so clients must parse them back. Nullable dates use ?.ToTimestamp(), so a
        // missing date leaves that Timestamp field null instead of filling it with a default time.
        // MapPositionSource is sent as its underlying number: an enum member whose value is 2 goes
        // out as 2, so renumbering that enum changes what clients read. ExternalId, UpdatedAtRes
        // and ConnectIdentifier are read through the Resource and Mission navigation properties
        // with null-conditional access.
        var grpcMissionResource = new GrpcMissionResource
        {
            Id = entity.Id.ToString(),
            Name = entity.Name,
            Information = entity.Information,
            DistrictId = entity.DistrictId.ToString(),
            IsVisibleOnMap = entity.IsVisibleOnMap,
            MapLinks = entity.MapLinks,
            MarkerRotationAngle = entity.MarkerRotationAngle,
            Email = entity.Email,
            Phone = entity.Phone,
            Mobile = entity.Mobile,
            RadioCall = entity.RadioCall,
            RadioChannelId = entity.RadioChannelId.ToString(),
            TargetMapPositionDate = entity.TargetMapPositionDate?.ToTimestamp(),
            ActualGroupLeaderCount = entity.ActualGroupLeaderCount,
            ActualStaffCount = entity.ActualStaffCount,
            ActualResourceLeaderCount = entity.ActualResourceLeaderCount,
            ActualScbaCount = entity.ActualScbaCount,
            SymbolBrush = entity.SymbolBrush.ToString(),
            SymbolId = entity.SymbolId?.ToString(),
            SymbolLabel = entity.SymbolLabel,
            MissionActivityBreakStart = entity.MissionActivityBreakStart?.ToTimestamp(),
            MissionActivityBreakDuration = entity.MissionActivityBreakDuration,
            MissionActivityStartDate = entity.MissionActivityStartDate?.ToTimestamp(),
            MissionActivityDuration = entity.MissionActivityDuration,
            MaxMissionTimeInMinutes = entity.MaxMissionTimeInMinutes,
            ResourceId = entity.ResourceId.ToString(),
            MissionId = entity.MissionId.ToString(),
            IsTransportResource = entity.IsTransportResource,
            IsDoctorResource = entity.IsDoctorResource,
            IsGroupingResource = entity.IsGroupingResource,
            GroupingMissionResourceId = entity.GroupingMissionResourceId.ToString(),
            IsGroupLeadingResource = entity.IsGroupLeadingResource,
            ResourceMissionStatusEnumDate = entity.ResourceMissionStatusEnumDate?.ToTimestamp(),
            ResourceWorkingStatusEnumDate = entity.ResourceWorkingStatusEnumDate?.ToTimestamp(),
            ResourceGroupTemplateId = entity.ResourceGroupTemplateId.ToString(),
            OrganogramAreaId = entity.OrganogramAreaId.ToString(),
            IsOrganogramAreaLeadingResource = entity.IsOrganogramAreaLeadingResource,
            ExternalTimestamp = entity.ExternalTimestamp?.ToTimestamp(),
            AlarmDate = entity.AlarmDate?.ToTimestamp(),
            InMissionFMSStatusDate = entity.InMissionFMSStatusDate?.ToTimestamp(),
            MissionAssignmentCode = entity.MissionAssignmentCode.ToString(),
            MapPositionSource = (int)entity.MapPositionSource,
            MapLongitude = entity.MapLongitude,
            MapLatitude = entity.MapLatitude,
            MapAddress = entity.MapAddress,
            FMSStatusArrived = entity.FMSStatusArrived?.ToTimestamp() ,
            FMSStatusMarch = entity.FMSStatusMarch?.ToTimestamp(),
            FMSStatusFinished = entity.FMSStatusFinished?.ToTimestamp(),
            FMSStatusStation = entity.FMSStatusStation?.ToTimestamp(),
            MapPositionDate = entity.MapPositionDate?.ToTimestamp(),
            ExternalId = entity.Resource?.ExternalId,
            TelemetryId = entity.TelemetryId.ToString(),
            UpdatedAt = entity.DateUpdatedInDatabase.ToTimestamp(),
            UpdatedAtRes = entity.Resource?.DateUpdatedInDatabase.ToTimestamp(),
            ConnectIdentifier = entity.Mission?.ConnectIdentifier
        };

        // The message is returned as built, with no further checks on its fields.
        return grpcMissionResource;
    }
}
