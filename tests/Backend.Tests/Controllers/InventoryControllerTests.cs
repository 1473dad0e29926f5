using Backend.Tests.RestApi;
using Contracts.LogisticModule;
using Contracts.LogisticModule.SortContracts;
using DomainModel;
using DomainModel.Entitites;
using Framework.DataAccess.DataContext;
using Microsoft.Extensions.DependencyInjection;
using MiviZo.Controllers.LogisticModule;

namespace Backend.Tests.Controllers;

/// <summary>
/// A warehouse's stock through the inventory controller (behind the licence filter); the landmark
/// object that holds the stock is inserted as test data.
/// </summary>
[Collection(RestApiHostCollection.Name)]
public class InventoryControllerTests(RestApiHostFixture host)
{
    [Fact]
    public async Task Stock_of_an_object_is_listed_by_material_name_with_the_default_sort()
    {
        using var scope = await host.NewSignedInRequest();
        var context = scope.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get();
        var symbol = new Symbol { Id = Guid.NewGuid(), SymbolName = "Depot", DateCreated = DateTime.UtcNow };
        var type = new LandmarkObjectType { Id = Guid.NewGuid(), Name = "Depot " + symbol.Id, SymbolId = symbol.Id, DateCreated = DateTime.UtcNow };
        var station = new DepartmentStation { Id = Guid.NewGuid(), Name = "Station " + symbol.Id, Abbreviation = symbol.Id.ToString("N")[..8], DateCreated = DateTime.UtcNow };
        var depot = new LandmarkObject { Id = Guid.NewGuid(), Name = "Depot North", LandmarkObjectTypeId = type.Id, DepartmentStationId = station.Id, DateCreated = DateTime.UtcNow };
        context.AddRange(symbol, type, station, depot);
        await context.SaveChangesAsync();
        var inventory = ActivatorUtilities.CreateInstance<InventoryController>(scope.ServiceProvider);
        var tag = Guid.NewGuid().ToString("N")[..6];

        foreach (var (name, quantity) in new[] { ("Sandbags " + tag, 40.0), ("Blankets " + tag, 12.0) })
        {
            var added = await inventory.AddUpdateStockForObject(depot.Id, new UpdateStockContract { Name = name, UnitOfMeasure = "pcs", Quantity = quantity });
            Assert.True(added.Success, added.Message);
        }

        var stock = await inventory.GetStockForObject(depot.Id, new PagedMaterialStockSortContract());
        Assert.Equal(["Blankets " + tag, "Sandbags " + tag], stock.Items.Select(s => s.Name));
    }
}
