/*
 * Sends a changed organogram area to the organogram area service. Handle first copies the
 * notification into a GrpcOrganogramArea. It then wraps that area in a modification request, which
 * repeats the mission id and external id at the top level and adds the invoker current when
 * MediatR calls Handle.
 */
using MiviZo.GrpcService.Helpers;
using MiviZo.GrpcService.Interfaces;
using Common;
using DomainServices.Notifications.Grpc;
using MediatR;

namespace MiviZo.GrpcService.NotificationHandlers;

public class OrganogramAreaDataChangeNotificationHandler(
    IGrpcOrganogramAreaService grpcOrganogramAreaService,
    IGrpcInvokerAccessor invokerAccessor)
    : INotificationHandler<OrganogramAreaDataChangeNotification>
{
    public async Task Handle(OrganogramAreaDataChangeNotification notification, CancellationToken cancellationToken)
    {
        // Absent text fields become empty strings, since protobuf string fields reject null. A
        // null Type becomes 0 through the default of its underlying type before the int cast. The
        // staff counts and the deleted and hidden flags are copied as they are, and ids go through
        // GuidHelper.GuidToString.
        var grpcOrganogramArea = new GrpcOrganogramArea
        {
            Id = GuidHelper.GuidToString(notification.Id),
            ParentAreaId = GuidHelper.GuidToString(notification.ParentAreaId),
            Type = (int)(notification.Type ?? default),
            Name = notification.Name ?? string.Empty,
            Abbreviation = notification.Abbreviation ?? string.Empty,
            ActualGroupLeader = notification.ActualGroupLeader,
            ActualResourceLeader = notification.ActualResourceLeader,
            ActualStaff = notification.ActualStaff,
            DepartmentStationId = GuidHelper.GuidToString(notification.DepartmentStationId),
            Email = notification.Email ?? string.Empty,
            Fax = notification.Fax ?? string.Empty,
            Leader = notification.Leader ?? string.Empty,
            MissionId = GuidHelper.GuidToString(notification.MissionId),
            PhoneNumber = notification.PhoneNumber ?? string.Empty,
            Mobile = notification.Mobile ?? string.Empty,
            RadioCall = notification.RadioCall ?? string.Empty,
            RadioChannel = notification.RadioChannel ?? string.Empty,
            SectorLeadingChannel = notification.SectorLeadingChannel ?? string.Empty,
            StagingLeadingChannel = notification.StagingLeadingChannel ?? string.Empty,
            SymbolId = GuidHelper.GuidToString(notification.SymbolId),
            SymbolLabel = notification.SymbolLabel ?? string.Empty,
            ExternalId = notification.ExternalId ?? string.Empty,
            Description = notification.Description ?? string.Empty,
            ModificationDate = GrpcTypeHelper.ConvertDateTime(notification.DateModified),
            MissionExternalId = notification.MissionExternalId ?? string.Empty,
            IsDeleted = notification.IsDeleted,
            IsHidden = notification.IsHidden
        };

        // MissionId and MissionExternalId are computed exactly as inside the area, so both levels
        // of the request carry the same mission values.
        await grpcOrganogramAreaService.SendOrganogramAreaModification(
            new GrpcOrganogramAreaModificationRequest
            {
                OrganogramArea = grpcOrganogramArea,
                MissionId = GuidHelper.GuidToString(notification.MissionId),
                MissionExternalId = notification.MissionExternalId ?? string.Empty,
                Invoker = invokerAccessor.Invoker
            });
    }
}
