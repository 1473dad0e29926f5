/*
 * Passes an added Tetra message on to the message stream service as a gRPC request, carrying the
 * text, the resource and monitoring ids, and the invoker current at handling time.
 */
using MediatR;
using MiviZo.GrpcService.Interfaces;
using DomainServices.Notifications.Grpc;

namespace MiviZo.GrpcService.NotificationHandlers;

public class MessageTetraNotificationHandler(
    IGrpcMessageStreamService grpcMessageStreamService,
    IGrpcInvokerAccessor invokerAccessor)
    : INotificationHandler<AddMessageTetraNotification>
{
    public async Task Handle(AddMessageTetraNotification notification, CancellationToken cancellationToken)
    {
        // Both ids are sent in their ToString form.
        await grpcMessageStreamService.SendMessageToTetra(new GrpcMessageTetraRequest
        {
            Id = notification.Id.ToString(),
            Text = notification.Text,
            MissionResourceId = notification.MissionResourceId.ToString(),
            MonitoringId = notification.MonitoringId,
            Invoker = invokerAccessor.Invoker
        });
    }
}
