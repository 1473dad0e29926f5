/*
 * Forwards an added victim to the victim stream service as a gRPC request. Ids become strings, a
 * null modified date becomes the epoch Timestamp, and the invoker from the scoped accessor is
 * attached.
 */
using MiviZo.GrpcService.Interfaces;
using DomainServices.Notifications.Grpc;
using MediatR;

namespace MiviZo.GrpcService.NotificationHandlers;

public class VictimNotificationHandler : INotificationHandler<AddVictimNotification>
{
    private readonly IGrpcVictimStreamService grpcVictimStreamService;
    private readonly IGrpcInvokerAccessor invokerAccessor;

    public VictimNotificationHandler(
        IGrpcVictimStreamService  grpcVictimStreamService,
        IGrpcInvokerAccessor invokerAccessor)
    {
        this.grpcVictimStreamService = grpcVictimStreamService;
        this.invokerAccessor = invokerAccessor;
    }

    public async Task Handle(AddVictimNotification notification, CancellationToken cancellationToken)
    {
        // Null mission and transport resource external ids are replaced with empty strings.
        // HospitalObjectExternalId is passed through unchanged.
        await this.grpcVictimStreamService.SendVictimToDorbevex(new GrpcVictimRequest()
        {
            Number = notification.Number,
            HospitalObjectId = notification.HospitalObjectId.ToString(),
            HospitalObjectExternalId = notification.HospitalObjectExternalId,
            MissionId = notification.MissionId.ToString(),
            MissionExternalId = notification.MissionExternalId ?? string.Empty,
            ModifiedDate = Helpers.GrpcTypeHelper.ConvertDateTime(notification.ModifiedDate),
            TransportResourceId = notification.TransportResourceId.ToString(),
            TransportResourceExternalId = notification.TransportResourceExternalId ?? string.Empty,
            Invoker = invokerAccessor.Invoker,
        });
    }
}
