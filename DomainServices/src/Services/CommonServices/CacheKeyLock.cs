/*
 * Coordinates concurrent loads of one cache key, so that one caller builds the value while the
 * others wait and then read it from the cache. A caller takes an acquisition semaphore and checks
 * the cache. It then gets the value, waits on a creation semaphore that another caller registered
 * for the key, or registers its own and receives null as its cue to build. Disposing the instance
 * removes the key's creation semaphore and releases it widely. Static fields belong to each closed
 * generic type, so one TVal/TKey pair shares them across all its keys.
 */
using System.Collections.Concurrent;

using Microsoft.Extensions.Caching.Memory;
using Interfaces.CommonServices;

namespace Services.CommonServices;

public class CacheKeyLock<TVal, TKey>: IDisposable
        where TVal : class, ICacheableEntity<TKey>
        where TKey: class, ICacheKeyEntity
{
    private readonly string cacheKey;
    private readonly IMemoryCache cache;
    private readonly NLog.Logger logger = NLog.LogManager.GetLogger("logCacheService");
    private SemaphoreSlim acquisitionLockObj;
    private SemaphoreSlim cacheCreationLockObj;

    /// <summary>
    /// One permit, so only one caller of this TVal/TKey pair at a time runs the check-and-register
    /// step.
    /// </summary>
    private static readonly SemaphoreSlim globalAcquisitionLock = new(1, 1);
    private static readonly ConcurrentDictionary<string, SemaphoreSlim> _cacheCreationLocks = new();
    /// <summary>
    /// Count passed to Release on dispose, so up to this many callers waiting on a creation
    /// semaphore can pass at once.
    /// </summary>
    private const int SemaphoreMaxCount = 9999;

    public CacheKeyLock(string cacheKey, IMemoryCache cache) {
        this.cacheKey = cacheKey;
        this.cache = cache;

        acquisitionLockObj = globalAcquisitionLock;
    }

    /// <summary>
    /// Returns a cached value or null. Null means either that this caller registered the creation
    /// semaphore and must build and store the value, or that a creator finished and the value still
    /// was not in the cache.
    /// </summary>
    public async Task<TVal?> WaitAndGetAsync() {
        try {
            var cached = await WaitAcquisitionAsync();
            if (cached != null) return cached;

            // Starts at zero, so callers block on it until Dispose releases it.
            var creationLock = new SemaphoreSlim(0);

            // Registration succeeded, so this caller is the creator. The finally block frees the
            // acquisition permit, while the creation semaphore stays held until Dispose.
            if(_cacheCreationLocks.TryAdd(cacheKey,creationLock)) return null;

            // Another caller registered first; the new semaphore is kept here so that Dispose also
            // releases and disposes it.
            cacheCreationLockObj = creationLock;

            ReleaseAcquisitionLock();

            return await GetValueWithLockAsync();
        }
        finally {
            ReleaseAcquisitionLock();
        }
    }

    private async Task<TVal?> WaitAcquisitionAsync(){
        acquisitionLockObj ??= globalAcquisitionLock;
        try {
            // The bool result of the timed wait is not checked, so after one minute the caller
            // goes on as if it held the permit.
            await acquisitionLockObj.WaitAsync(TimeSpan.FromMinutes(1));
            logger.Debug("[CACHELOCK] {ThreadId} Acquired lock for {Key}",Thread.CurrentThread.ManagedThreadId, cacheKey);
        }catch(Exception) {
            logger.Debug("[CACHELOCK] {ThreadId} Acquired lock by error for {Key}", Thread.CurrentThread.ManagedThreadId, cacheKey);
        }
        
        return await GetValueWithLockAsync();
    }
    /// <summary>
    /// Clearing the field turns later calls on this instance into no-ops, so the explicit releases
    /// and the finally block free the permit at most once between them.
    /// </summary>
    public void ReleaseAcquisitionLock() {
        logger.Debug("[CACHELOCK] {ThreadId} releasing acquisition lock {Key}", Thread.CurrentThread.ManagedThreadId, cacheKey);
        try {
            acquisitionLockObj?.Release();
        }catch(Exception) {
            logger.Debug("[CACHELOCK] {ThreadId} releasing acquisition lock by error {Key}", Thread.CurrentThread.ManagedThreadId, cacheKey);
        }
        acquisitionLockObj = null;
    }

    public void Dispose() {
        logger.Debug("[CACHELOCK] {ThreadId} disposing locks {Key}", Thread.CurrentThread.ManagedThreadId, cacheKey);
        ReleaseAcquisitionLock();
        
        // Removes whatever creation semaphore is registered for the key, then releases it so every
        // waiter resumes and reads the cache.
        _cacheCreationLocks.TryRemove(cacheKey,out var lockObj);
        
        lockObj?.Release(SemaphoreMaxCount);
        lockObj?.Dispose();

        logger.Debug("[CACHELOCK] {ThreadId} disposed the creation lock {Key}", Thread.CurrentThread.ManagedThreadId, cacheKey);

        // Skips the registered semaphore handled above, so it is not released or disposed a second
        // time.
        if(cacheCreationLockObj != null && cacheCreationLockObj != lockObj) {
            cacheCreationLockObj?.Release(SemaphoreMaxCount);
            cacheCreationLockObj?.Dispose();
            logger.Debug("[CACHELOCK] {ThreadId} disposed OWN creation lock {Key}", Thread.CurrentThread.ManagedThreadId, cacheKey);
        }
        cacheCreationLockObj = null;
    }
    private async Task<TVal?> GetValueWithLockAsync() {
        // A registered creation semaphore means another caller is building the value. The
        // acquisition permit is given up before waiting, so other keys of this type are not
        // blocked meanwhile.
        if (_cacheCreationLocks.TryGetValue(cacheKey, out var lockObj)) {
            // Acquire creation lock to wait for another thread finished the work:
            ReleaseAcquisitionLock();
            try {
                logger.Debug("[CACHELOCK] {ThreadId} Waiting for creation lock {Key}",Thread.CurrentThread.ManagedThreadId, cacheKey);
                await lockObj.WaitAsync(TimeSpan.FromMinutes(1));
            }
            catch {
                // fallthrough
            }
        }

        logger.Debug("[CACHELOCK] {ThreadId} creation lock finished {Key}",Thread.CurrentThread.ManagedThreadId, cacheKey);

        if (cache.TryGetValue(cacheKey, out TVal cachedValue)) return cachedValue;

        return null;

    }


}
