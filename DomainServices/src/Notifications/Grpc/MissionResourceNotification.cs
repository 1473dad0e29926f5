/*
 * MediatR notification that carries a mission resource together with the kind of change made to
 * it, for handlers of this notification type.
 */
using DomainModel.Entitites;
using MediatR;
using Notifications.Grpc;

namespace Notifications.Grpc;

public class MissionResourceNotification : INotification
{
    public MissionResourceNotification(MissionResource resource, MissionResourceNotificationChangeType changeType)
    {
        Resource = resource;
        ChangeType = changeType;
    }

    public MissionResource Resource { get; }
    public MissionResourceNotificationChangeType ChangeType { get; }
}
