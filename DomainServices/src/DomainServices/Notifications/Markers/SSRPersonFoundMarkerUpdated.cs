/*
 * A MediatR notification for one found-person marker. It gives the detecting mission resource, the
 * person index, the map longitude and latitude, and the detection time.
 */
using MediatR;

namespace DomainServices.Notifications.Markers
{
    public class SSRPersonFoundMarkerUpdated : INotification
    {
        public Guid MissionId { get; set; }
        public Guid SSRResultId { get; set; }
        public Guid MissionResourceId { get; set; }
        public Guid SiteId { get; set; }

        public string MissionResourceName { get; set; }
        public int PersonIndex { get; set; }

        public double MapLongitude { get; set; }
        public double MapLatitude { get; set; }

        public DateTime DetectionDateTime { get; set; }
    }
}
