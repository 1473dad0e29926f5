using Common.Enums.EntityEnums;
using DomainModel;
using DomainModel.Entitites;
using Framework.DataAccess.DataContext;
using Microsoft.Extensions.DependencyInjection;
using MiviZo.RestApi.Interfaces;
using static Common.Consts;

namespace Backend.Tests.RestApi;

[Collection(RestApiHostCollection.Name)]
public class MissionResourceRestApiServiceTests(RestApiHostFixture host)
{
    [Fact]
    public async Task Resources_of_a_mission_are_listed_without_the_removed_ones()
    {
        using var scope = await host.NewSignedInRequest();
        var context = scope.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get();
        var mission = new Mission { Id = Guid.NewGuid(), CreatorUserId = UsersIds.AdministratorId, MissionState = MissionStateEnum.Active, StartDate = DateTime.UtcNow };
        var engine = new Resource { Id = Guid.NewGuid(), Name = "Engine 1", ExternalId = "RES-" + Guid.NewGuid().ToString("N"), IsActive = true };
        var ladder = new Resource { Id = Guid.NewGuid(), Name = "Ladder 1", ExternalId = "RES-" + Guid.NewGuid().ToString("N"), IsActive = true };
        context.AddRange(mission, engine, ladder,
            new MissionResource { Id = Guid.NewGuid(), Mission = mission, Resource = engine, Name = engine.Name },
            new MissionResource { Id = Guid.NewGuid(), Mission = mission, Resource = ladder, Name = ladder.Name, DeleteDate = DateTime.UtcNow });
        await context.SaveChangesAsync();

        var listed = await scope.ServiceProvider.GetRequiredService<IMissionResourceRestApiService>().Get(mission.Id);

        Assert.Equal(engine.Id, Assert.Single(listed).ResourceId);
    }

    [Fact]
    public async Task Devices_of_a_mission_resource_are_listed_with_it()
    {
        var mission = new Mission { Id = Guid.NewGuid(), CreatorUserId = UsersIds.AdministratorId, MissionState = MissionStateEnum.Active, StartDate = DateTime.UtcNow };
        using (var setup = await host.NewSignedInRequest())
        {
            var context = setup.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get();
            var engine = new Resource { Id = Guid.NewGuid(), Name = "Engine 2", ExternalId = "RES-" + Guid.NewGuid().ToString("N"), IsActive = true };
            var missionResource = new MissionResource { Id = Guid.NewGuid(), Mission = mission, Resource = engine, Name = engine.Name };
            context.AddRange(mission, engine, missionResource, new MissionResourceDevice { Id = Guid.NewGuid(), MissionResourceId = missionResource.Id, MonitoringId = "MON-7", OPTA = "OPTA-7" });
            await context.SaveChangesAsync();
        }
        using var scope = await host.NewSignedInRequest();

        var listed = Assert.Single(await scope.ServiceProvider.GetRequiredService<IMissionResourceRestApiService>().Get(mission.Id));

        Assert.Equal("MON-7", listed.MonitoringId);
        Assert.Equal("OPTA-7", Assert.Single(listed.Devices).OPTA);
    }
}
