/*
 * A MediatR notification listing result ids and person indexes whose found-person markers were
 * deleted within a mission and site.
 */
using DomainModel.Entitites;
using MediatR;

namespace DomainServices.Notifications.Markers
{
    public class SSRPersonFoundMarkerDeleted : INotification
    {
        public Guid MissionId { get; set; }
        public Guid SiteId { get; set; }
        public IEnumerable<Guid> SSRResultsId { get; set; }
        public IEnumerable<int> PersonIndexes { get; set; }
    }
}
