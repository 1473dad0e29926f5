/*
 * A MediatR notification that a mission's organogram structure changed, with the mission given by
 * Guid and external id.
 */
using MediatR;

namespace DomainServices.Notifications.Grpc
{
    public class OrganogramStructureChangeNotification : INotification
    {
        public Guid MissionId { get; set; }
        public string MissionExternalId { get; set; }
        /// <summary>
        /// Stays false unless set after construction, because the constructor takes only the two
        /// mission ids.
        /// </summary>
        public bool IsInitialCreate { get; set; } = false;

        public OrganogramStructureChangeNotification(Guid missionId, string missionExternalId)
        {
            MissionId = missionId;
            MissionExternalId = missionExternalId;
        }
    }
}
