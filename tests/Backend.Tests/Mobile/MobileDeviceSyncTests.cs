using System.Text.Json;
using Backend.Tests.Proxy;
using DomainModel.Entitites;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Services.Mobile;
using static Common.Consts;

namespace Backend.Tests.Mobile;

/// <summary>
/// A device's change records go through the mobile sync service and its data processors, as the
/// server wires them, into the server's PostgreSQL database.
/// </summary>
[Collection(ServerCollection.Name)]
public class MobileDeviceSyncTests(ServerFixture server)
{
    private Task<(bool success, string errorMessage)> Sync(string op, Guid id, object fields) =>
        server.InSite(services => services.GetRequiredService<IMobileSyncService>().HandleEvent(
            JsonSerializer.Serialize(new { op_id = 1, op, type = "Supplier", id = id.ToString(), tx_id = 1, data = fields })));

    private Task<Supplier> Stored(Guid id) =>
        server.InSite(services => services.GetRequiredService<IRepository<Supplier>>().GetMany(s => s.Id == id).AsNoTracking().SingleOrDefaultAsync());

    [Fact]
    public async Task Device_record_is_upserted_into_its_table_in_the_default_site()
    {
        var id = Guid.NewGuid();

        var result = await Sync("PUT", id, new { Name = "Water Works", City = "Harbour Town", DateModified = "2026-05-20T16:00:00+02:00" });

        Assert.True(result.success, result.errorMessage);
        var supplier = await Stored(id);
        Assert.NotNull(supplier);
        Assert.Equal("Water Works", supplier.Name);
        Assert.Equal("Harbour Town", supplier.City);
        Assert.Equal(SitesIds.CommandxSiteId, supplier.SiteId);
        Assert.Equal(new DateTimeOffset(2026, 5, 20, 14, 0, 0, TimeSpan.Zero), supplier.DateModified);
    }

    [Fact]
    public async Task Timestamp_sent_as_epoch_milliseconds_is_stored_as_that_instant()
    {
        var id = Guid.NewGuid();

        var result = await Sync("PUT", id, new { Name = "Water Works", DateModified = 1779285600000 });

        Assert.True(result.success, result.errorMessage);
        Assert.Equal(new DateTimeOffset(2026, 5, 20, 14, 0, 0, TimeSpan.Zero), (await Stored(id)).DateModified);
    }

    [Fact]
    public async Task Change_older_than_the_stored_record_is_refused_and_leaves_it_unchanged()
    {
        var id = Guid.NewGuid();
        Assert.True((await Sync("PUT", id, new { Name = "Current", DateModified = "2026-05-20T12:00:00Z" })).success);

        var result = await Sync("PATCH", id, new { Name = "Stale", DateModified = "2026-05-20T11:00:00Z" });

        Assert.False(result.success);
        Assert.Equal("Current", (await Stored(id)).Name);
    }
}
