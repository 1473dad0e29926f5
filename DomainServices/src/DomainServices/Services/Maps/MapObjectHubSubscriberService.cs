/*
 * Records which mission id each hub connection registered with, using a concurrent dictionary
 * keyed by connection id; repeated adds keep the first mission.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace DomainServices.Services.Maps
{
    public class MapObjectHubSubscriberService : IMapObjectHubSubscriberService
    {
        readonly ConcurrentDictionary<string, System.Guid> _connections = new();

        public void AddConnection(string connectionId, System.Guid missionId)
        {
            _connections.TryAdd(connectionId, missionId);
        }
        public void RemoveConnection(string connectionId)
        {
            _connections.TryRemove(connectionId, out _);
        }
        /// <summary>
        /// Several connections on one mission yield that id once.
        /// </summary>
        public List<System.Guid> GetActiveMapIds() => _connections.Values.Distinct().ToList();
    }
}
