/*
 * Mission resource change kinds for gRPC notifications, with values 0, 1 and 11.
 */
namespace Notifications.Grpc
{
    public enum MissionResourceNotificationChangeType
    {
        Undefined,
        Added,
        PositionChanged = 11,
    }
}
