/*
 * A MediatR notification giving a user's session state: department station, role ids, mission ids,
 * and whether the session is active.
 */
using MediatR;

namespace DomainServices.Notifications.Grpc
{
    public class SessionChangedNotification : INotification
    {
        public Guid UserId { get; set; }
        public Guid? DepartmentStationId { get; set; }
        public List<Guid> RoleIds { get; set; }
        public List<Guid> MissionIds { get; set; }
        public bool IsActive { get; set; }
    }
}
