using Backend.Tests.RestApi;
using Common;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.Enums;
using DomainServices.Contracts.ObjectManagement.PreventiveFP;
using DomainServices.Dto.ObjectManagement.History;
using DomainServices.Interfaces.ObjectManagement.History;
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

    [Fact]
    public async Task A_contact_entry_in_the_history_is_prefixed_with_the_contact_values_latest_at_its_date()
    {
        using var scope = await host.NewSignedInRequest();
        var start = new DateTime(2026, 3, 1, 8, 0, 0, DateTimeKind.Utc);
        LandmarkObjectHistoryDto Change(LandmarkObjectContactFieldEnum field, string value, int hour) =>
            new() { LandmarkObjectType = LoggableHistoryEntityEnum.Contact, LandmarkObjectField = (int)field, ValueAfter = value, DateCreated = start.AddHours(hour) };
        var department = new List<LandmarkObjectHistoryDto> { Change(LandmarkObjectContactFieldEnum.Number, "110", 0), Change(LandmarkObjectContactFieldEnum.Number, "112", 1), Change(LandmarkObjectContactFieldEnum.Number, "999", 5) };
        var person = new List<LandmarkObjectHistoryDto>
        {
            Change(LandmarkObjectContactFieldEnum.ContactType, EnumHelper.GetTranslationKey(LandmarkObjectContactTypeEnum.Person), 0),
            Change(LandmarkObjectContactFieldEnum.CountryCode, "+43", 0), Change(LandmarkObjectContactFieldEnum.CountryCode, "+49", 1),
            Change(LandmarkObjectContactFieldEnum.CladService, "Fire", 0), Change(LandmarkObjectContactFieldEnum.CladService, "Rescue", 1),
        };
        var history = scope.ServiceProvider.GetRequiredService<ILandmarkObjectHistoryItemService>();

        Assert.Equal("112/ ", history.GetLabelPrefix(start.AddHours(2), LoggableHistoryEntityEnum.ContactEntry, 0, department));
        Assert.Equal("+49 Rescue/ ", history.GetLabelPrefix(start.AddHours(2), LoggableHistoryEntityEnum.ContactEntry, 0, person));
    }
}
