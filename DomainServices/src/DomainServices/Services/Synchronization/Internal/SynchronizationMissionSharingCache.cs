/*
 * Keeps an in-memory, per-mission list of strings behind one lock. Each method takes that lock for
 * its whole body, so reads and writes from different threads do not interleave. Headers set for a
 * mission are the same list that AssignClient and RemoveClient edit.
 */
using DomainServices.Interfaces.Synchronization.Internal;

namespace DomainServices.Services.Synchronization.Internal;

public class SynchronizationMissionSharingCache : ISynchronizationMissionSharingCache
{
    private readonly object _missionLock = new object();
    /// <summary>
    /// This dictionary is accessed only under _missionLock, and the lists it holds never leave the
    /// class directly.
    /// </summary>
    private readonly Dictionary<Guid, List<string>> _missionShareDictionary = new();

    public List<string> GetHeaders(Guid missionId)
    {
        lock (_missionLock)
        {
            if (_missionShareDictionary.TryGetValue(missionId, out var value))
            {
                // A copy is returned, so callers can read or change it without holding the lock or
                // altering the cached list. An unknown mission yields null, not an empty list.
                return new List<string>(value);
            }

            return null;
        }
    }

    public void SetHeaders(Guid missionId, List<string> headers)
    {
        lock (_missionLock)
        {
            // The incoming list is copied, so later changes by the caller do not reach the cache.
            // Calling again replaces any earlier list for that mission.
            _missionShareDictionary[missionId] = new List<string>(headers);
        }
    }

    public void AssignClient(Guid missionId, string client)
    {
        lock (_missionLock)
        {
            // A client is added only to a mission that already has headers set; an unknown mission
            // is ignored. The Contains check keeps the list free of duplicates.
            if (!_missionShareDictionary.TryGetValue(missionId, out var value)) return;

            if (!value.Contains(client))
            {
                value.Add(client);
            }
        }
    }

    public void RemoveClient(Guid missionId, string client)
    {
        lock (_missionLock)
        {
            if (!_missionShareDictionary.TryGetValue(missionId, out var value)) return;

            // List.Remove drops the first match only, which is enough here because AssignClient
            // never adds a duplicate. A missing client or mission leaves the cache unchanged.
            value.Remove(client);
        }
    }
}
