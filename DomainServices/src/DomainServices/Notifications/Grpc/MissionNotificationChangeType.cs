/*
 * Kinds of change carried by mission notifications; Unknown is first, so it is the default zero
 * value.
 */
namespace DomainServices.Notifications.Grpc;

public enum MissionNotificationChangeType
{
    Unknown,
    Created,
    Updated,
    Deleted,
    TakenOver,
    Locked,
    UnLocked,
    DeclineEls

}
