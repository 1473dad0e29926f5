using Backend.Tests.RestApi;
using DomainServices.Contracts.InternalCommunication;
using DomainServices.Contracts.Simulation;
using Interfaces.CommonServices;
using Microsoft.Extensions.DependencyInjection;
using MiviZo.Controllers.Admin;

namespace Backend.Tests.Controllers;

/// <summary>
/// The cache administration (behind the licence filter) answers the statistics of the cache service's own cache, and
/// clearing it leaves the container's shared memory cache to its other holders: the synchronization system state
/// reads past that cache and stops at the broker's management API, for which this host has no address.
/// </summary>
[Collection(RestApiHostCollection.Name)]
public class CacheControllerTests(RestApiHostFixture host)
{
    [Fact]
    public async Task Statistics_are_answered_and_clearing_all_leaves_the_shared_cache_usable()
    {
        using var scope = await host.NewSignedInRequest();
        var cache = ActivatorUtilities.CreateInstance<CacheController>(scope.ServiceProvider);

        Assert.NotNull(cache.Get());
        Assert.Equal(0, cache.ClearAll().CurrentEntryCount);

        var stopped = await Record.ExceptionAsync(() => ActivatorUtilities.CreateInstance<SynchronizationManagementController>(scope.ServiceProvider).SystemState());
        Assert.IsType<InvalidOperationException>(stopped);
        Assert.Contains("BaseAddress", stopped.Message);
    }

    [Fact]
    public async Task A_reload_event_from_another_instance_drops_the_cached_values_of_its_type()
    {
        using var scope = await host.NewSignedInRequest();
        var cache = scope.ServiceProvider.GetRequiredService<ICacheService>();
        var filter = new GetStorybookItemsFilterContract { MissionId = Guid.NewGuid() };
        var built = 0;
        Task<GetStorybookItemsResultContract> Build() { built++; return Task.FromResult(new GetStorybookItemsResultContract()); }

        await cache.FromCache(filter, Build);
        await cache.HandleCacheReloadEvent(new CacheReloadEvent(nameof(ICacheService)) { CacheEntityType = typeof(GetStorybookItemsResultContract), LastInvalidationKey = DateTime.UtcNow.Ticks });
        await cache.FromCache(filter, Build);

        Assert.Equal(2, built);
    }
}
