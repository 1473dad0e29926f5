using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using MiviZo.Infrastructure.UserSession.Interfaces.Synchronization.Session;
using MiviZo.Infrastructure.UserSession.Models;
using MiviZo.Infrastructure.UserSession.Services;

namespace MiviZo.Infrastructure.UserSession.Synchronization.Session;

/// <summary>
/// Creates the shared session dictionaries and site snapshots over the shared session storage.
/// </summary>
public class SynchronizationSessionDataFactory : ISynchronizationSessionDataFactory
{
    private readonly ISynchronizationSessionDataStorage storage;

    public SynchronizationSessionDataFactory(ISynchronizationSessionDataStorage storage)
    {
        this.storage = storage;
    }

    public SynchronizationSessionDictionary<TDictionary> CreateDictionary<TDictionary>(ESessionDictionaryType type)
        where TDictionary : class, IDictionary, new()
    {
        return new SynchronizationSessionDictionary<TDictionary>(storage, type);
    }

    /// <summary>
    /// A site without sessions gives an empty snapshot.
    /// </summary>
    public async Task<SitedUserSessionDataSnapshot> GetSitedUserSessionDataSnapshot(Guid siteId)
    {
        var sessions = await storage.AddOrGetDictionary<ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserSessionData>>>(ESessionDictionaryType.UserSessionDictionary);

        return new SitedUserSessionDataSnapshot(siteId,
            sessions != null && sessions.TryGetValue(siteId, out var siteSessions) ? siteSessions : new ConcurrentDictionary<Guid, UserSessionData>());
    }
}
