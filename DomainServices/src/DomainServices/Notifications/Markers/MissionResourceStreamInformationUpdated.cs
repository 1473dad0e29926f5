/*
 * A MediatR notification that a mission resource's stream started or stopped, scoped to a mission
 * and site.
 */
using MediatR;

namespace DomainServices.Notifications.Markers
{
    public class MissionResourceStreamInformationUpdated: INotification
    {
        public Guid ResourceId { get; set; }
        public Guid MissionId { get; set; }
        public Guid SiteId { get; set; }
        public bool AppliesToAllMapTypes { get; set; }
        public bool IsStarted { get; set; }
    }
}
