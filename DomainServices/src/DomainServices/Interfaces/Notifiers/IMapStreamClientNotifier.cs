/*
 * Sends a batch of map events for one map id, or signals that the stream for that map ended.
 */
using DomainServices.Contracts.Maps.Events;

namespace DomainServices.Interfaces.Notifiers
{
    public interface IMapStreamClientNotifier
    {
        Task SendMapUpdated(Guid mapId, IEnumerable<BaseMapEventContract> events);

        Task SendStreamEnded(Guid mapId);
    }
}
