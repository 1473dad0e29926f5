/*
 * Wraps a changed mission resource in a gRPC notification and sends it through the mission
 * resource service. The resource is converted by the ToGrpcMissionResource extension, and the
 * invoker is read at handling time.
 */
using MiviZo.GrpcService.Extensions;
using MiviZo.GrpcService.Interfaces;
using MediatR;
using DomainServices.Notifications.Grpc;
using Notifications.Grpc;

namespace MiviZo.GrpcService.NotificationHandlers;

public class MissionResourceNotificationHandler(IGrpcMissionResourceService grpcMissionResourceService, IGrpcInvokerAccessor invokerAccessor)
    : INotificationHandler<MissionResourceNotification>
{
    public async Task Handle(MissionResourceNotification notification, CancellationToken cancellationToken)
    {
        await grpcMissionResourceService.SendResource(GetGrpcMissionResourceNotification(notification, invokerAccessor.Invoker));
    }
    
    private GrpcMissionResourceNotification GetGrpcMissionResourceNotification(MissionResourceNotification notification, GrpcInvoker invokerAccessorInvoker)
    {
        var e = notification.Resource;

        // ChangeType is matched by name: the domain value's ToString is parsed into
        // GrpcMissionResourceChangeType, and a name with no counterpart falls back to 0.
        return new GrpcMissionResourceNotification
        {
            ChangeType = (GrpcMissionResourceChangeType)(Enum.TryParse(notification.ChangeType.ToString(), out GrpcMissionResourceChangeType changeType)
                ? (int)changeType
                : default),
            Invoker = invokerAccessorInvoker,
            MissionResource = e.ToGrpcMissionResource()
        };
    }
}
