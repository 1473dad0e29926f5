using Common.Enums.EntityEnums;
using DomainModel;
using DomainModel.Entitites;
using Framework.DataAccess.DataContext;
using Microsoft.Extensions.DependencyInjection;
using MiviZo.RestApi.FilterModels;
using MiviZo.RestApi.Interfaces;
using static Common.Consts;

namespace Backend.Tests.RestApi;

[Collection(RestApiHostCollection.Name)]
public class MissionRestApiServiceTests(RestApiHostFixture host)
{
    private static Mission NewMission(string dispatchNumber) =>
        new() { Id = Guid.NewGuid(), CreatorUserId = UsersIds.AdministratorId, MissionCategory = MissionCategoryEnum.Mission, MissionState = MissionStateEnum.Active, StartDate = DateTime.UtcNow, DispatchNumber = dispatchNumber };

    [Fact]
    public async Task Missions_are_listed_and_a_dispatch_number_filter_narrows_the_list()
    {
        using var scope = await host.NewSignedInRequest();
        var context = scope.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get();
        var number = Guid.NewGuid().ToString("N")[..8];
        var wanted = NewMission("D-" + number + "-1");
        var other = NewMission("D-" + Guid.NewGuid().ToString("N")[..8]);
        context.Mission.AddRange(wanted, other);
        await context.SaveChangesAsync();
        var service = scope.ServiceProvider.GetRequiredService<IMissionRestApiService>();

        var all = await service.Get(new MissionFilterModel());
        var filtered = await service.Get(new MissionFilterModel { DispatchNumber = number });

        Assert.Contains(all, m => m.Id == wanted.Id);
        Assert.Contains(all, m => m.Id == other.Id);
        Assert.Equal(wanted.Id, Assert.Single(filtered).Id);
    }
}
