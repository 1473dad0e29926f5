/*
 * Change event naming a cache key to reload. The entity type, invalidation key and sending
 * instance id are optional and are set after construction.
 */
using DomainModel.ChangeEvents;

namespace DomainServices.Contracts.InternalCommunication;

public class CacheReloadEvent : ChangeEventBase
{
    public CacheReloadEvent(string cacheKey) => CacheKey = cacheKey;

    public string CacheKey { get; set; }

    public Type? CacheEntityType { get; set; }

    public long? LastInvalidationKey { get; set; }

    public Guid? FromInstanceId { get; set; }
}
