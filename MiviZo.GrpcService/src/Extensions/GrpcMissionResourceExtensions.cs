/*
 * Converts a mission resource entity into its gRPC message. Identifiers become strings, nullable
 * dates become Timestamps, and a few values come from the linked Resource and Mission navigations
 * when these are loaded. Every date goes through ToTimestamp, so an unset date stays an unset
 * message field instead of becoming a default time.
 */
using DomainModel.Entitites;
using Google.Protobuf.WellKnownTypes;
using Common.Extensions;
using System.Text.Encodings.Web;

namespace MiviZo.GrpcService.Extensions
{
    public static class GrpcMissionResourceExtensions
    {
        /// <summary>
        /// Both Id and ResourceId are filled from ResourceId. UpdatedAt uses the mission resource's
        /// own database update time, and UpdatedAtRes uses the linked Resource's. A missing
        /// MaxMissionTimeInMinutes becomes 0. ExternalId and TelemetryId fall back to an empty
        /// string when the Resource navigation is null. MapPositionSource is sent as the enum's
        /// integer value.
        /// </summary>
        public static GrpcMissionResource ToGrpcMissionResource(this DomainModel.Entitites.MissionResource resource)
        {
            // A null entity yields an empty message instead of throwing, so callers cannot tell it
            // apart from a resource whose fields are all defaults.
            if (resource == null)
                return new GrpcMissionResource();

            var grpcResource = new GrpcMissionResource
            {
                Id = resource.ResourceId.ToString(),
                Name = resource.Name,
                Information = resource.Information,
                DistrictId = resource.DistrictId?.ToString(),
                IsVisibleOnMap = resource.IsVisibleOnMap,
                MapLinks = resource.MapLinks,
                MarkerRotationAngle = resource.MarkerRotationAngle,
                Email = resource.Email,
                Phone = resource.Phone,
                Mobile = resource.Mobile,
                RadioCall = resource.RadioCall,
                RadioChannelId = resource.RadioChannelId?.ToString(),
                TargetMapPositionDate = ToTimestamp(resource.TargetMapPositionDate),
                ActualGroupLeaderCount = resource.ActualGroupLeaderCount,
                ActualStaffCount = resource.ActualStaffCount,
                ActualResourceLeaderCount = resource.ActualResourceLeaderCount,
                ActualScbaCount = resource.ActualScbaCount,
                SymbolBrush = resource.SymbolBrush,
                SymbolId = resource.SymbolId?.ToString(),
                SymbolLabel = resource.SymbolLabel,
                MissionActivityBreakStart = ToTimestamp(resource.MissionActivityBreakStart),
                MissionActivityBreakDuration = resource.MissionActivityBreakDuration,
                MissionActivityStartDate = ToTimestamp(resource.MissionActivityStartDate),
                MissionActivityDuration = resource.MissionActivityDuration,
                MaxMissionTimeInMinutes = resource.MaxMissionTimeInMinutes ?? 0,
                UpdatedAt = ToTimestamp(resource.DateUpdatedInDatabase),
                UpdatedAtRes = ToTimestamp(resource.Resource?.DateUpdatedInDatabase),
                ExternalId = resource.Resource?.ExternalId ?? "",
                TelemetryId = resource.Resource?.TelemetryId ?? "",
                ResourceId = resource.ResourceId.ToString(),
                MissionId = resource.MissionId.ToString(),
                IsTransportResource = resource.IsTransportResource,
                IsDoctorResource = resource.IsDoctorResource,
                IsGroupingResource = resource.IsGroupingResource,
                GroupingMissionResourceId = resource.GroupingMissionResourceId?.ToString(),
                IsGroupLeadingResource = resource.IsGroupLeadingResource,
                ResourceMissionStatusEnumDate = ToTimestamp(resource.ResourceMissionStatusEnumDate),
                ResourceWorkingStatusEnumDate = ToTimestamp(resource.ResourceWorkingStatusEnumDate),
                ResourceGroupTemplateId = resource.ResourceGroupTemplateId?.ToString(),
                OrganogramAreaId = resource.OrganogramAreaId?.ToString(),
                IsOrganogramAreaLeadingResource = resource.IsOrganogramAreaLeadingResource,
                ExternalTimestamp = ToTimestamp(resource.ExternalTimestamp),
                AlarmDate = ToTimestamp(resource.AlarmDate),
                InMissionFMSStatusDate = ToTimestamp(resource.InMissionFMSStatusDate),
                MissionAssignmentCode = resource.MissionAssignmentCode,
                MapPositionSource = (int)resource.MapPositionSource,
                MapLongitude = resource.MapLongitude,
                MapLatitude = resource.MapLatitude,
                MapAddress = resource.MapAddress,
                FMSStatusArrived = ToTimestamp(resource.FMSStatusArrived),
                FMSStatusMarch = ToTimestamp(resource.FMSStatusMarch),
                FMSStatusFinished = ToTimestamp(resource.FMSStatusFinished),
                FMSStatusStation = ToTimestamp(resource.FMSStatusStation),
                MapPositionDate = ToTimestamp(resource.MapPositionDate),
            };

            // ConnectIdentifier is set only when the Mission navigation was loaded and holds
            // non-blank text. Otherwise the field keeps its protobuf default.
            if (resource?.Mission != null && !resource.Mission.ConnectIdentifier.IsNullOrWhiteSpace())
            {
                grpcResource.ConnectIdentifier = resource.Mission.ConnectIdentifier;
            }

            return grpcResource;
        }

        /// <summary>
        /// SpecifyKind relabels the value as UTC without shifting it, because
        /// Timestamp.FromDateTime rejects values whose kind is not UTC. For example, a Local 10:00
        /// goes out as 10:00 UTC. A null input returns null, which leaves the message field unset.
        /// </summary>
        private static Timestamp? ToTimestamp(DateTime? dateTime)
            => dateTime.HasValue ? Timestamp.FromDateTime(DateTime.SpecifyKind(dateTime.Value, DateTimeKind.Utc)) : null;
    }
}
