/*
 * Keeps values in an in-memory cache under key objects and reports its statistics. Invalidation is
 * typed, can also notify a distributed cache, and reload events from that cache are handled here.
 * All cached objects can also be dropped at once.
 */
namespace Interfaces.CommonServices
{
    using DomainServices.Contracts.InternalCommunication;
    using Microsoft.Extensions.Caching.Memory;
    using System;
    using System.Threading.Tasks;

    public interface ICacheService
    {
        /// <summary>
        /// valueFactory supplies the value to store, and options may be left null. Both the value
        /// and the key must be reference types that implement the cache interfaces.
        /// </summary>
        Task<TVal> FromCache<TVal, TKey>(
            TKey keyObj,
            Func<Task<TVal>> valueFactory,
            MemoryCacheEntryOptions options = null)
            where TVal : class, ICacheableEntity<TKey>
            where TKey : class, ICacheKeyEntity;

        MemoryCacheStatistics GetStatistics();

        /// <summary>
        /// Invalidation takes a long key rather than a key object. notifyDistributed defaults to
        /// false.
        /// </summary>
        Task InvalidateCache<TVal, TKey>(long invalidationKey, bool notifyDistributed = false)
            where TVal : ICacheableEntity<TKey>
            where TKey : class, ICacheKeyEntity;

        /// <summary>
        /// Handle cache invalidation event received from distributed cache.
        /// </summary>
        /// <param name="event">Cache reload event.</param>
        /// <returns>Task.</returns>
        Task HandleCacheReloadEvent(CacheReloadEvent @event);

        void InvalidateAllCachedObjects();
    }
}
