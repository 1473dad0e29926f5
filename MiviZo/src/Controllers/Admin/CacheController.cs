using DomainServices.Contracts.InternalCommunication;
using DomainServices.Interfaces.Notifiers;
using Interfaces.CommonServices;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Caching.Memory;

namespace MiviZo.Controllers.Admin;

/// <summary>
/// Api Controller that provides access to the Memory Cache Administration functionality
/// </summary>
[ApiController]
[Authorize]
[Route("api/cache")]
public class CacheController : ControllerBase
{
    private readonly ICacheService cacheService;
    
    /// <summary>
    /// Notifier that sends the cache reload event to the other instances
    /// </summary>
    private readonly IChangeClientNotifier<CacheReloadEvent> cacheReloadNotifier;

    /// <summary>
    /// Creates an instance of <see cref="CacheController"/> with the specified cache service.
    /// </summary>
    /// <param name="cacheService">Instance of the Cache Service to provider Admin functions for the Memory Cache</param>
    /// <param name="cacheReloadNotifier">Notifier that is responsible for sending the cache reload event</param>
    public CacheController(ICacheService cacheService, IChangeClientNotifier<CacheReloadEvent> cacheReloadNotifier)
    {
        this.cacheService = cacheService;
        this.cacheReloadNotifier = cacheReloadNotifier;
    }

    /// <summary>
    /// Get Statistics on the Memory Cache
    /// </summary>
    /// <returns>Statistics on the Memory Cache</returns>
    [HttpGet]
    public MemoryCacheStatistics Get()
    {
        return cacheService.GetStatistics();
    }
        
    /// <summary>
    /// Clears the Memory Cache
    /// </summary>
    /// <returns>Stats on the Cache</returns>
    [HttpGet("clear")]
    public MemoryCacheStatistics Clear()
    {
        // Clears only this instance; other instances keep their cached objects. The clear is
        // triggered by a plain GET.
        cacheService.InvalidateAllCachedObjects();
        return cacheService.GetStatistics();
    }

    /// <summary>
    /// Clears the Memory Cache across all instances
    /// </summary>
    /// <returns>Stats on the Cache</returns>
    [HttpGet("clear/all")]
    public MemoryCacheStatistics ClearAll()
    {
        // The local cache is cleared before the event goes out, so the statistics below already
        // reflect the empty cache here.
        cacheService.InvalidateAllCachedObjects();
        // The cache is named by a string literal, so renaming ICacheService does not change it.
        // The returned statistics cover this instance only, not a total across instances.
        cacheReloadNotifier.Notify(new CacheReloadEvent("ICacheService"));
        
        return cacheService.GetStatistics();
    }
}
