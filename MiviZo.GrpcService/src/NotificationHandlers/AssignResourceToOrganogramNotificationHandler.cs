/*
 * Turns a notification that a resource moved between organogram areas into a gRPC request and
 * sends it through the mission resource organogram service. MediatR calls Handle for each
 * published notification of this type, and the invoker is read from the accessor at that moment
 * rather than when the handler is built.
 */
using MiviZo.GrpcService.Extensions;
using MiviZo.GrpcService.Helpers;
using MiviZo.GrpcService.Interfaces;
using Common;
using DomainServices.Notifications.Grpc;
using MediatR;

namespace MiviZo.GrpcService.NotificationHandlers;

public class AssignResourceToOrganogramNotificationHandler(
    IGrpcMissionResourceOrganogramService grpcMissionResourceOrganogramService,
    IGrpcInvokerAccessor invokerAccessor)
    : INotificationHandler<AssignResourceToOrganogramNotification>
{
    public async Task Handle(AssignResourceToOrganogramNotification notification,
        CancellationToken cancellationToken)
    {
        // Null strings become empty strings because protobuf string fields reject null. The old
        // area comes from the Old* properties and the new area from the unprefixed OrganogramArea*
        // ones. A null resource leaves MissionResource unset instead of sending an empty resource.
        await grpcMissionResourceOrganogramService.SendAssignResourceToOrganogram(
            new GrpcAssignResourceToOrganogramRequest
            {
                ExternalId = notification.ExternalId ?? string.Empty,
                Id = GuidHelper.GuidToString(notification.Id),
                ModificationDate = GrpcTypeHelper.ConvertDateTime(notification.DateModified),
                Name = notification.Name ?? string.Empty,
                RadioCall = notification.RadioCall ?? string.Empty,
                OldOrganogramAreaExternalId =
                    notification.OldOrganogramAreaExternalId ?? string.Empty,
                OldOrganogramAreaId =
                    GuidHelper.GuidToString(notification.OldOrganogramAreaId),
                NewOrganogramAreaExternalId = notification.OrganogramAreaExternalId ?? string.Empty,
                NewOrganogramAreaId = GuidHelper.GuidToString(notification.OrganogramAreaId),
                MissionId = GuidHelper.GuidToString(notification.MissionId),
                MissionExternalId = notification.MissionExternalId ?? string.Empty,
                MissionResource = notification.MissionResource?.ToGrpcMissionResource(),
                Invoker = invokerAccessor.Invoker
            });
    }
}
