/*
 * Serves values from an in-memory cache and builds missing ones through a caller-supplied factory
 * under a per-key CacheKeyLock, so concurrent callers share one build. Every stored key is
 * recorded under its value type, which lets a whole type be invalidated. Each type also keeps the
 * highest invalidation number seen, and only a larger number removes that type's entries.
 * Invalidations can be broadcast through the reload notifier, and incoming reload events become
 * local invalidations without being sent on again. A full reset swaps in a new MemoryCache.
 */
using System.Collections.Concurrent;

using Common.Logging;

using DomainServices.Contracts.InternalCommunication;
using DomainServices.Interfaces.Notifiers;

using Microsoft.Extensions.Caching.Memory;
using Interfaces.CommonServices;

namespace Services.CommonServices;

public class CacheService(IMemoryCache cache, ILogger logger, IChangeClientNotifier<CacheReloadEvent> cacheReloadNotifier) : ICacheService {
    private readonly ConcurrentDictionary<string, SemaphoreSlim> _locks = new();
    /// <summary>
    /// Maps each value type to the set of cache keys stored for it; the byte values are unused
    /// placeholders.
    /// </summary>
    private ConcurrentDictionary<Type, ConcurrentDictionary<string, byte>> _cacheKeys = new();
    /// <summary>
    /// Holds the highest invalidation number applied per value type; a type that is missing reads
    /// as 0.
    /// </summary>
    private ConcurrentDictionary<Type, long> _cacheInvalidationKeys = new();
    private IMemoryCache _cache = cache;

    private int ThreadId => Thread.CurrentThread.ManagedThreadId;

    public async Task<TVal> FromCache<TVal, TKey>(TKey keyObj, Func<Task<TVal>> valueFactory, MemoryCacheEntryOptions? options = null) where TVal : class, ICacheableEntity<TKey> where TKey : class, ICacheKeyEntity {
        options ??= DefaultCacheEntryOptions;

        // Runs before the lookup, so a key that carries a newer invalidation number flushes the
        // stale entries of TVal first.
        await CheckCacheInvalidation<TVal, TKey>(keyObj);

        var key = keyObj.GetCacheKey();

        if (_cache.TryGetValue(key, out TVal cachedVal)) {
            logger.CacheInfo("CACHE: {ThreadId} Value already inside the cache - for {TypeName} using key {Key}",ThreadId, typeof(TVal).Name,key);
            return cachedVal;
        }

        var didSetNewValue = false;

        try {
            
            logger.CacheDebug("CACHE: {ThreadId} Trying to get value via Lock - for {TypeName} using key {Key}",ThreadId, typeof(TVal).Name, key);
            
            // Disposed at the end of the try block, after Set, so waiting callers wake only once
            // the new value is in the cache.
            using var tmpLock = new CacheKeyLock<TVal, TKey>(key, _cache);
            
            // Null means this caller has to build the value itself.
            var locked = await tmpLock.WaitAndGetAsync();
            if (locked != null) {
                logger.CacheInfo("CACHE: {ThreadId} got Value from cache after waiting - for {TypeName} using key {Key}",ThreadId, typeof(TVal).Name, key);
                return locked;
            }
            logger.CacheDebug("CACHE: {ThreadId} building new value - for {TypeName} using key {Key}",ThreadId, typeof(TVal).Name, key);
            var val = await valueFactory();

            logger.CacheDebug("CACHE: {ThreadId} setting new value in cache - for {TypeName} using key {Key}",ThreadId, typeof(TVal).Name, key);
            _cache.Set(key, val, options);
            didSetNewValue = true;

            logger.CacheDebug( "CACHE: {ThreadId} updating cacheKeys - for {TypeName} using key {Key}",ThreadId, typeof(TVal).Name, key);

            // Records the key so that InvalidateCache can later remove every entry of this type.
            if (!_cacheKeys.TryGetValue(typeof(TVal), out var keys)) {
                keys = [];
                _cacheKeys.TryAdd(typeof(TVal), keys);
            }

            logger.CacheDebug("CACHE: {ThreadId} adding to cacheKeys - for {TypeName} using key {Key}",ThreadId, typeof(TVal).Name, key);
            keys!.TryAdd(key, 0);

            logger.CacheInfo("CACHE: {ThreadId} cached a new value - for {TypeName} using key {Key}",ThreadId, typeof(TVal).Name, key);

            return val;
        }
        finally {
            if (didSetNewValue) logger.CacheInfo("CACHE: Set value for {TypeName} using key {Key}", typeof(TVal).Name, key);
            else logger.CacheInfo("CACHE: Got value for {TypeName} using key {Key}", typeof(TVal).Name, key);
        }
    }

    public MemoryCacheStatistics GetStatistics() => _cache.GetCurrentStatistics();

    public async Task InvalidateCache<TVal, TKey>(long invalidationKey, bool notifyDistributed = false)
        where TVal : ICacheableEntity<TKey>
        where TKey : class, ICacheKeyEntity {

        var type = typeof(TVal);

        // The notification goes out before the local comparison, so it is sent even when this
        // instance ignores the number.
        if (notifyDistributed) {

            await cacheReloadNotifier.Notify(new CacheReloadEvent("ICacheService") {
                CacheEntityType = type,
                LastInvalidationKey = invalidationKey
            });
        }
        
        _cacheInvalidationKeys.TryGetValue(type, out var lastInvalidationKey);

        // With 5 stored, a call with 5 or 3 does nothing, while a call with 7 stores 7 and removes
        // every key listed for the type. For a type not seen before, numbers of 0 or below are
        // ignored.
        if (lastInvalidationKey >= invalidationKey) return;

        _cacheInvalidationKeys[type] = invalidationKey;

        // Detaching the whole key set means keys cached afterwards start a fresh set.
        if (!_cacheKeys.Remove(type, out var keys)) return;

        foreach (var cacheKey in keys) {
            var ckey = cacheKey.Key;
            _cache.Remove(ckey);
        }
    }

    public async Task HandleCacheReloadEvent(CacheReloadEvent @event) {

        // Compared with nameof(ICacheService), the same text that InvalidateCache passes to the
        // event constructor.
        if (@event.CacheKey == nameof(ICacheService)) {
            var entityType = @event.CacheEntityType;

            // An event without a type drops every cached object.
            if (entityType == null) {
                InvalidateAllCachedObjects();
                return;
            }

            // The event carries only the value type; TKey is read from the ICacheableEntity<TKey>
            // interface that type implements.
            var tkey = entityType.GetInterfaces()
                .FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(ICacheableEntity<>))
                ?.GetGenericArguments()[0];
            if (tkey == null) return;

            // Calls the generic InvalidateCache through reflection with notifyDistributed set to
            // false, so a received event is not broadcast again.
            var method = GetType().GetMethod(nameof(InvalidateCache))?.MakeGenericMethod(entityType, tkey).
                Invoke(this, [@event.LastInvalidationKey,false]);

            if (method is Task task) {
                await task;
            }
        }
    }

    public void InvalidateAllCachedObjects() {
        // Clearing the invalidation numbers lets any positive number invalidate again afterwards.
        _cacheKeys.Clear();
        _cacheInvalidationKeys.Clear();
        // The old cache is replaced and then emptied; callers still holding the old instance
        // can keep using it.
        var oldCache = _cache;
        _cache = new MemoryCache(new MemoryCacheOptions {
            TrackStatistics = true
        });
        (oldCache as MemoryCache)?.Compact(1.0);
    }

    private async Task CheckCacheInvalidation<TVal, TKey>(TKey key) 
        where TVal : ICacheableEntity<TKey>
        where TKey : class, ICacheKeyEntity {

        if (key.CacheInvalidationKey is not { } invalidationKey) return;

        await InvalidateCache<TVal, TKey>(invalidationKey,false);
    }

    /// <summary>
    /// Builds a new options object on each read. Entries expire 10 minutes after being set, or
    /// sooner if they go 5 minutes without being read.
    /// </summary>
    private MemoryCacheEntryOptions DefaultCacheEntryOptions => new() {
        AbsoluteExpirationRelativeToNow = TimeSpan.FromMinutes(10),
        SlidingExpiration = TimeSpan.FromMinutes(5)
    };
}
