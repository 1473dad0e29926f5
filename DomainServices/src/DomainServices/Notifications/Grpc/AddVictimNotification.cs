/*
 * A MediatR notification about a victim. It identifies the mission, hospital object and transport
 * resource, each by Guid and by external id, along with the modification time.
 */
using MediatR;

namespace DomainServices.Notifications.Grpc
{
    public class AddVictimNotification : INotification
    {
        public string Number { get; set; }
        public Guid MissionId { get; set; }
        public string MissionExternalId { get; set; }
        public Guid HospitalObjectId { get; set; }
        public string HospitalObjectExternalId { get; set; }
        public DateTime ModifiedDate { get; set; }
        public Guid TransportResourceId { get; set; }
        public string TransportResourceExternalId { get; set; }
    }
}
