/*
 * A MediatR notification that wraps a Mission entity and the kind of change, and is built through
 * its single constructor.
 */
using DomainModel.Entitites;
using MediatR;

namespace DomainServices.Notifications.Grpc
{
    public class MissionNotification : INotification
    {
        public MissionNotification(Mission mission, MissionNotificationChangeType changeType, string declineReason = "")
        {
            Mission = mission;
            // Becomes an empty string when the caller omits the argument, whatever the change
            // type.
            DeclineReason = declineReason;
            ChangeType = changeType;
        }

        public Mission Mission { get; set; }
        // Only used in case of missionNotification of type rejected
        public string DeclineReason { get; set; }
        public MissionNotificationChangeType ChangeType { get; set; }
    }
}
