using System.Collections.Concurrent;
using MiviZo.Infrastructure.UserSession.Interfaces;
using MiviZo.Infrastructure.UserSession.Models;

namespace MiviZo.Infrastructure.UserSession.Synchronization.Session.Storages;

/// <summary>
/// In-memory cache for user session data loaded from the database.
/// The cached data is static and shared by all instances for the lifetime of the application.
/// Per-site isolation: different sites don't share cache entries.
/// Force-expired via InvalidateSessionCache/InvalidateRolesCache after cascade updates.
/// </summary>
public class UserSessionDbCache : IUserSessionCacheInvalidator
{
    /// <summary>
    /// Applies to every cache entry: an entry older than five minutes counts as expired even when
    /// it is not force-expired.
    /// </summary>
    private static readonly TimeSpan CacheTtl = TimeSpan.FromMinutes(5);

    // siteId → (data, loadedAt, forceExpired)
    private static readonly ConcurrentDictionary<Guid, CacheEntry<ConcurrentDictionary<Guid, UserSessionData>>> sessionCache = new();

    // siteId → (data [departmentId → roles], loadedAt, forceExpired)
    private static readonly ConcurrentDictionary<Guid, CacheEntry<ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>>>> rolesCache = new();
    /// <summary>
    /// Kept apart from rolesCache so mobile and desktop role data expire independently.
    /// </summary>
    private static readonly ConcurrentDictionary<Guid, CacheEntry<ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>>>> mobileRolesCache = new();

    /// <summary>
    /// Instance accessors over the static dictionaries, so every instance sees the same data.
    /// </summary>
    internal ConcurrentDictionary<Guid, CacheEntry<ConcurrentDictionary<Guid, UserSessionData>>> _sessionCache => sessionCache;

    internal ConcurrentDictionary<Guid, CacheEntry<ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>>>> _rolesCache => rolesCache;
    internal ConcurrentDictionary<Guid, CacheEntry<ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>>>> _mobileRolesCache => mobileRolesCache;

    // --- IUserSessionCacheInvalidator implementation ---

    /// <summary>
    /// Force-expire session cache. If siteId is null, expire all sites.
    /// </summary>
    public void InvalidateSessionCache(Guid? siteId = null)
    {
        if (siteId.HasValue)
        {
            // A site with no entry is ignored; there is nothing to expire.
            if (_sessionCache.TryGetValue(siteId.Value, out var entry))
                entry.ForceExpired = true;
        }
        else
        {
            foreach (var entry in _sessionCache.Values)
                entry.ForceExpired = true;
        }
    }

    /// <summary>
    /// Force-expire a single user entry in the session cache.
    /// Marks the entire session data for that site as expired.
    /// </summary>
    public void InvalidateSessionEntry(Guid siteId, Guid userId)
    {
        // The cache only expires whole sites, so userId is not used and every user on the site is
        // reloaded.
        if (_sessionCache.TryGetValue(siteId, out var entry))
        {
            entry.ForceExpired = true;
        }
    }

    /// <summary>
    /// Update a single user's session data in-place without invalidating the whole cache.
    /// Used after login/logout to keep the cache fresh for immediate cross-instance visibility.
    /// </summary>
    public void UpdateSessionCacheEntry(Guid siteId, Guid userId, UserSessionData data)
    {
        if (_sessionCache.TryGetValue(siteId, out var cacheEntry))
        {
            // Refreshing LoadedAt restarts the five-minute TTL for the whole site, not only for
            // this user.
            cacheEntry.Data.AddOrUpdate(userId, data, (_, _) => data);
            // ForceExpired is not cleared, so a site already marked expired stays expired after
            // this update.
            cacheEntry.LoadedAt = DateTime.UtcNow;
        }
        else
        {
            // Without a site entry, the new entry holds only this user until the next full load.
            var newSiteCache = new ConcurrentDictionary<Guid, UserSessionData>();
            newSiteCache.TryAdd(userId, data);
            // The indexer overwrites any entry another thread added since the TryGetValue above.
            _sessionCache[siteId] = new CacheEntry<ConcurrentDictionary<Guid, UserSessionData>>
            {
                Data = newSiteCache,
                LoadedAt = DateTime.UtcNow
            };
        }
    }

    /// <summary>
    /// Remove a single user's session entry from the cache (e.g. on logout).
    /// </summary>
    public void RemoveSessionCacheEntry(Guid siteId, Guid userId)
    {
        if (_sessionCache.TryGetValue(siteId, out var cacheEntry))
        {
            // A missing site or user does nothing; the entry is neither expired nor refreshed.
            cacheEntry.Data.TryRemove(userId, out _);
        }
    }

    /// <summary>
    /// Force-expire roles cache. If siteId is null, expire all sites.
    /// </summary>
    public void InvalidateRolesCache(Guid? siteId = null)
    {
        if (siteId.HasValue)
        {
            if (_rolesCache.TryGetValue(siteId.Value, out var entry))
                entry.ForceExpired = true;
        }
        else
        {
            foreach (var entry in _rolesCache.Values)
                entry.ForceExpired = true;
        }
    }

    /// <summary>
    /// Force-expire mobile roles cache. If siteId is null, expire all sites.
    /// </summary>
    public void InvalidateMobileRolesCache(Guid? siteId = null)
    {
        if (siteId.HasValue)
        {
            if (_mobileRolesCache.TryGetValue(siteId.Value, out var entry))
                entry.ForceExpired = true;
        }
        else
        {
            foreach (var entry in _mobileRolesCache.Values)
                entry.ForceExpired = true;
        }
    }

    /// <summary>
    /// Force-expire all caches for all sites.
    /// </summary>
    public void InvalidateAll()
    {
        // Marks only sites already present; sites loaded later start out unexpired.
        foreach (var entry in _sessionCache.Values)
            entry.ForceExpired = true;

        foreach (var entry in _rolesCache.Values)
            entry.ForceExpired = true;

        foreach (var entry in _mobileRolesCache.Values)
            entry.ForceExpired = true;
    }

    // --- Inner type ---

    internal class CacheEntry<T>
    {
        public T Data { get; set; }
        public DateTime LoadedAt { get; set; }
        public bool ForceExpired { get; set; }

        /// <summary>
        /// ForceExpired is checked first, so a flagged entry is stale whatever its age. Example:
        /// loaded at 10:00:00, still valid at 10:04:59, expired at 10:05:01.
        /// </summary>
        public bool IsExpired => ForceExpired || (DateTime.UtcNow - LoadedAt) > CacheTtl;
    }
}
