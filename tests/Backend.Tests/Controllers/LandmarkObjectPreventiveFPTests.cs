using Backend.Tests.RestApi;
using DomainModel;
using DomainModel.Entitites;
using DomainServices.Contracts.ObjectManagement.PreventiveFP;
using Framework.DataAccess.DataContext;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using MiviZo.Controllers.ObjectManagement;

namespace Backend.Tests.Controllers;

/// <summary>
/// The preventive fire protection of a site object through the program's controller (behind the licence filter).
/// </summary>
[Collection(RestApiHostCollection.Name)]
public class LandmarkObjectPreventiveFPTests(RestApiHostFixture host)
{
    [Fact]
    public async Task Distributors_are_stored_once_each_on_add_and_on_an_edit_adding_two()
    {
        using var scope = await host.NewSignedInRequest();
        var context = scope.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get();
        var symbol = new Symbol { Id = Guid.NewGuid(), SymbolName = "Plant", DateCreated = DateTime.UtcNow };
        var type = new LandmarkObjectType { Id = Guid.NewGuid(), Name = "Plant " + symbol.Id, SymbolId = symbol.Id, DateCreated = DateTime.UtcNow };
        var plant = new LandmarkObject { Id = Guid.NewGuid(), Name = "Plant West", LandmarkObjectTypeId = type.Id, DateCreated = DateTime.UtcNow };
        context.AddRange(symbol, type, plant);
        await context.SaveChangesAsync();
        var controller = ActivatorUtilities.CreateInstance<LandmarkObjectPreventiveFPController>(scope.ServiceProvider);
        Task<List<LandmarkObjectPreventiveFPDistributor>> Stored() => scope.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get()
            .Set<LandmarkObjectPreventiveFPDistributor>().AsNoTracking().Where(d => d.LandmarkObjectPreventiveFP.LandmarkObjectId == plant.Id).ToListAsync();

        await controller.Add(new LandmarkObjectPreventiveFPContract { LandmarkObjectId = plant.Id, ContactsPersonIncident = [], Distributors = [new() { Who = "Main", Number = 1 }] });
        var main = Assert.Single(await Stored());

        // New distributors of an edit come without a stored id.
        await controller.Edit(new LandmarkObjectPreventiveFPContract
        {
            LandmarkObjectId = plant.Id, ContactsPersonIncident = [],
            Distributors = [new() { Id = main.Id, Who = "Main", Number = 1 }, new() { Id = Guid.Empty, Who = "East", Number = 2 }, new() { Id = Guid.Empty, Who = "West", Number = 3 }],
        });
        Assert.Equal(["East", "Main", "West"], (await Stored()).Select(d => d.Who).Order());
    }
}
