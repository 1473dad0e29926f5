/*
 * A MediatR notification carrying a message text together with a monitoring id and the mission
 * resource it belongs to.
 */
using DomainModel.Entitites;
using MediatR;

namespace DomainServices.Notifications.Grpc
{
    public class AddMessageTetraNotification : INotification
    {
        public Guid Id { get; set; }
        public string Text { get; set; }
        public string MonitoringId { get; set; }
        public Guid MissionResourceId { get; set; }
    }
}
