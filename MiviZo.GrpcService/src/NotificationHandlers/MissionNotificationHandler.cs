/*
 * Converts a mission change notification into a GrpcMissionRequest and hands it to the mission
 * service. Handle reads the current invoker and passes it, with the notification, to the private
 * builder, which copies the mission entity field by field. Nullable strings fall back to empty
 * strings, nullable numbers and flags to their defaults, and nullable dates to an unset Timestamp.
 * Enum values are matched to the gRPC enums by member name. AgentType and ElsMissionType are
 * instead copied by number, and only when present.
 */
using MiviZo.GrpcService.Interfaces;
using DomainModel.Entitites;
using DomainServices.Notifications.Grpc;
using Google.Protobuf.WellKnownTypes;
using MediatR;
using MissionNotification = DomainServices.Notifications.Grpc.MissionNotification;

namespace MiviZo.GrpcService.NotificationHandlers;

public class MissionNotificationHandler : INotificationHandler<MissionNotification>
{
    /// <summary>
    /// Supplies the caller identity attached to each outgoing request. It is read on every Handle
    /// call, so the invoker reflects the call being handled, not construction time.
    /// </summary>
    private readonly IGrpcInvokerAccessor invokerAccessor;
    private readonly IGrpcMissionService grpcMissionService;

    public MissionNotificationHandler(IGrpcMissionService grpcMissionService, IGrpcInvokerAccessor invokerAccessor)
    {
        this.grpcMissionService = grpcMissionService;
        this.invokerAccessor = invokerAccessor;
    }

    public async Task Handle(MissionNotification notification, CancellationToken cancellationToken)
    {
        // The request is fully built before the send starts, so a failure while mapping the entity
        // means nothing is sent.
        await grpcMissionService.SendMission(GetGrpcMissionRequest(notification, invokerAccessor.Invoker));
    }

    /// <summary>
    /// Reads notification.Mission directly, so the notification must carry a mission; only
    /// ChangeType and DeclineReason come from the notification itself.
    /// </summary>
    private GrpcMissionRequest GetGrpcMissionRequest(MissionNotification notification, GrpcInvoker invoker)
    {
        // e is the mission entity, and every other field below is read from it.
        var e = notification.Mission;
        // Each date goes through DateTime.SpecifyKind(..., Utc) because Timestamp.FromDateTime
        // accepts only UTC kinds. SpecifyKind relabels the value without shifting the clock, so
        // stored times are treated as already UTC: 14:00 with an unspecified kind is sent as 14:00
        // UTC. Enum fields are mapped by name. The domain value's ToString is parsed into the gRPC
        // enum, so members with the same name match whatever their numbers. A name with no
        // counterpart gives 0, and an unnamed value whose ToString is digits is parsed as that
        // number.
        var notificationResult = new GrpcMissionRequest
        {
            Invoker = invoker,

            Id = e.Id.ToString(),
            ExternalId = e.ExternalId ?? "",
            AllowExternalIdChange = e.AllowExternalIdChange,
            StartDate = Timestamp.FromDateTime(DateTime.SpecifyKind(e.StartDate, DateTimeKind.Utc)),
            EndDate = e.EndDate.HasValue
                ? Timestamp.FromDateTime(DateTime.SpecifyKind(e.EndDate.Value, DateTimeKind.Utc))
                : null,
            GlobalYearId = e.GlobalYearId ?? default,
            ExternalYear = e.ExternalYear ?? default,
            ExternalYearId = e.ExternalYearId ?? default,
            AlarmDefinition = e.AlarmDefinition ?? "",
            AlarmDetail = e.AlarmDetail ?? "",
            AlarmKeyword = e.AlarmKeyword ?? "",
            Description = e.Description ?? "",
            DispatchNumber = e.DispatchNumber ?? "",
            IsLocked = e.IsLocked,
            DeleteDate = e.DeleteDate.HasValue ? Timestamp.FromDateTime(DateTime.SpecifyKind(e.DeleteDate.Value, DateTimeKind.Utc)) : null,
            IsActive = e.IsActive ?? default,
            MissionState = (MissionStateEnum)(System.Enum.TryParse(e.MissionState.ToString(), out MissionStateEnum missionState)
                ? (int)missionState
                : default),
            ReporterContactPerson = e.ReporterContactPerson ?? "",
            Contact = e.Contact ?? "",
            SituationReported = e.SituationReported ?? "",
            SituationObserved = e.SituationObserved ?? "",
            OperationIsChargeable = e.OperationIsChargeable,
            RecordPayer = e.RecordPayer ?? "",
            MaterialNeeded = e.MaterialNeeded ?? "",
            ExpectedOperationDuration = e.ExpectedOperationDuration ?? "",
            ClosingReport = e.ClosingReport,
            MaxTimeFireInMinutes = e.MaxTimeFireInMinutes ?? default,
            MaxTimeUsarInMinutes = e.MaxTimeUsarInMinutes ?? default,
            MaxTimeEmsInMinutes = e.MaxTimeEMSInMinutes ?? default,
            MaxTimePoliceInMinutes = e.MaxTimePoliceInMinutes ?? default,
            MaxTimeArmyInMinutes = e.MaxTimeArmyInMinutes ?? default,
            MaxTimeOtherInMinutes = e.MaxTimeOtherInMinutes ?? default,
            Street = e.Street ?? "",
            StreetNumber = e.StreetNumber ?? "",
            PostCode = e.PostCode ?? "",
            City = e.City ?? "",
            ObjectType = e.ObjectType ?? "",
            MissionType = (MissionTypeEnum)(System.Enum.TryParse(e.MissionType.ToString(), out MissionTypeEnum missionType)
                ? (int)missionType
                : default),
            MissionCategory = (MissionCategoryEnum)(System.Enum.TryParse(e.MissionCategory.ToString(), out MissionCategoryEnum missionCategory)
                ? (int)missionCategory
                : default),
            IsVisibleOnMap = e.IsVisibleOnMap,
            MapLinks = e.MapLinks ?? "",
            MapLongitude = e.MapLongitude ?? default,
            MapLatitude = e.MapLatitude ?? default,
            MapAddress = e.MapAddress ?? "",
            MarkerRotationAngle = e.MarkerRotationAngle,
            AdditionalInformation = e.AdditionalInformation ?? "",
            ObjectName = e.ObjectName ?? "",
            ObjectId = e.ObjectId ?? "",
            PressConferenceAlarmLocation = e.PressConferenceAlarmLocation ?? "",
            PressConferenceAlarmDate = e.PressConferenceAlarmDate.HasValue
                ? Timestamp.FromDateTime(DateTime.SpecifyKind(e.PressConferenceAlarmDate.Value, DateTimeKind.Utc))
                : null,
            ExternalTimestamp = e.ExternalTimestamp.HasValue
                ? Timestamp.FromDateTime(DateTime.SpecifyKind(e.ExternalTimestamp.Value, DateTimeKind.Utc))
                : null,
            Region = e.Region ?? "",
            Municipality = e.Municipality ?? "",
            Country = e.Country ?? "",
            County = e.County ?? "",
            ParentMissionId = e.ParentMissionId.HasValue ? e.ParentMissionId.Value.ToString() : "",
            HasEnforcementOrganogram = e.HasEnforcementOrganogram,
            Ric = e.RIC ?? "",
            TemporarilyAllowModificationOfUnmodifiableProperties =
                e.TemporarilyAllowModificationOfUnmodifiableProperties,
            SimulationStartDate = e.SimulationStartDate.HasValue
                ? Timestamp.FromDateTime(
                    DateTime.SpecifyKind(e.SimulationStartDate.Value, DateTimeKind.Utc))
                : null,
            SimulationDurationInHours = e.SimulationDurationInHours ?? default,
            LockDate = e.LockDate.HasValue
                ? Timestamp.FromDateTime(DateTime.SpecifyKind(e.LockDate.Value, DateTimeKind.Utc))
                : null,
            CanShare = e.CanShare,
            ChangeType = (GrpcMissionRequestChangeType)(System.Enum.TryParse(notification.ChangeType.ToString(),
                out GrpcMissionRequestChangeType changeType)
                ? (int)changeType
                : default),
            ConnectIdentifier = e.ConnectIdentifier ?? string.Empty,
            DeclineReason = notification.DeclineReason
        };

        // AgentType is cast by number rather than matched by name; when the mission has none, the
        // field keeps its protobuf default.
        if (e.AgentType != null)
        {
            notificationResult.AgentType = (AgentType)e.AgentType.Value;
        }

        // ElsMissionType follows the same rule: a numeric cast when present, the protobuf default
        // otherwise.
        if (e.ElsMissionType != null)
        {
            notificationResult.ElsMissionType = (ElsMissionTypeEnum)e.ElsMissionType.Value;
        }


        return notificationResult;
    }
}
