/*
 * Sends an organogram area's new map position to the organogram area service as a position
 * request, together with the modification date and the invoker current when MediatR calls Handle.
 */
using MiviZo.GrpcService.Helpers;
using MiviZo.GrpcService.Interfaces;
using Common;
using DomainServices.Notifications;
using MediatR;

namespace MiviZo.GrpcService.NotificationHandlers;

public class OrganogramAreaPositionNotificationHandler(
    IGrpcOrganogramAreaService grpcOrganogramAreaService,
    IGrpcInvokerAccessor invokerAccessor)
    : INotificationHandler<OrganogramAreaMarkerUpdated>
{
    public async Task Handle(OrganogramAreaMarkerUpdated notification, CancellationToken cancellationToken)
    {
        // ConvertCoordinate receives latitude first and longitude second. Absent names and
        // external ids are sent as empty strings, since protobuf string fields reject null.
        await grpcOrganogramAreaService.SendOrganogramAreaPosition(new GrpcOrganogramAreaPositionRequest
        {
            Coord = GrpcTypeHelper.ConvertCoordinate(notification.MapLatitude, notification.MapLongitude),
            ExternalId = notification.ExternalId ?? string.Empty,
            Id = GuidHelper.GuidToString(notification.OrganogramAreaId),
            MissionId = GuidHelper.GuidToString(notification.MissionId),
            ModificationDate = GrpcTypeHelper.ConvertDateTime(notification.DateModified),
            Name = notification.Name ?? string.Empty,
            MissionExternalId = notification.MissionExternalId ?? string.Empty,
            Invoker = invokerAccessor.Invoker
        });
    }
}
