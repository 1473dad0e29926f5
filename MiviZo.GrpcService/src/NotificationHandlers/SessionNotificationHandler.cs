/*
 * Turns a session change into a gRPC session message by converting every Guid to a string. It then
 * sends the message through the session stream service, passing the user id as a separate argument
 * next to the message.
 */
using MiviZo.GrpcService.Interfaces;
using DomainServices.Notifications.Grpc;
using MediatR;

namespace MiviZo.GrpcService.NotificationHandlers;

public class SessionNotificationHandler : INotificationHandler<SessionChangedNotification>
{
    private readonly IGrpcSessionStreamService grpcSessionService;
    private readonly IGrpcInvokerAccessor invokerAccessor;

    public SessionNotificationHandler(
        IGrpcSessionStreamService grpcVictimStreamService,
        IGrpcInvokerAccessor invokerAccessor)
    {
        grpcSessionService = grpcVictimStreamService;
        this.invokerAccessor = invokerAccessor;
    }

    public async Task Handle(SessionChangedNotification notification, CancellationToken cancellationToken)
    {
        GrpcSessionChangedRequest sessionChangedRequest = new()
        {
            UserId = notification.UserId.ToString(),
            DepartmentStationId = notification.DepartmentStationId?.ToString() ?? string.Empty,
            IsActive = notification.IsActive,
            Invoker = this.invokerAccessor.Invoker,
        };

        // Protobuf repeated fields are read-only collections, so the ids are added one by one
        // instead of being assigned as a list.
        foreach (Guid missionId in notification.MissionIds)
        {
            sessionChangedRequest.MissionIds.Add(missionId.ToString());
        }

        foreach (Guid roleId in notification.RoleIds)
        {
            sessionChangedRequest.RoleIds.Add(roleId.ToString());
        }

        await grpcSessionService.SendSessionChangedNotification(notification.UserId, sessionChangedRequest);
    }
}
