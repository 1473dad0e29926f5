using Common.Enums.EntityEnums;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainServices.Settings.Sites;
using Framework.DataAccess.DataContext;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using MiviZo.AgentsApi.Contracts.Enums;
using MiviZo.AgentsApi.Contracts.Message;
using MiviZo.AgentsApi.Contracts.Mission;
using MiviZo.AgentsApi.Interfaces;
using static Common.Consts;

namespace Backend.Tests.RestApi;

[Collection(RestApiHostCollection.Name)]
public class IgnisAcpMissionTests(RestApiHostFixture host)
{
    [Fact]
    public async Task Ignis_acp_import_of_a_known_external_id_updates_that_mission_and_stores_the_feed_offset()
    {
        using var scope = await host.NewSignedInRequest();
        var context = scope.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get();
        var mission = new Mission { Id = Guid.NewGuid(), CreatorUserId = UsersIds.AdministratorId, ExternalId = "ACP-" + Guid.NewGuid().ToString("N"), MissionCategory = MissionCategoryEnum.Els, MissionState = MissionStateEnum.Planned, StartDate = DateTime.UtcNow, ObjectName = "Warehouse" };
        context.Mission.Add(mission);
        await context.SaveChangesAsync();

        var saved = await scope.ServiceProvider.GetRequiredService<IIgnisACPMissionService>().SaveMission(new IgnisACPMissionContract
        {
            ExternalId = mission.ExternalId,
            Status = MissionStatusAgentEnum.TakenOver,
            Type = MissionTypeAgentEnum.TechnicalRescue,
            DispatchNumber = 4711,
            StartDate = mission.StartDate,
            Keyword = "TH1",
            ObjectName = "Warehouse B",
            Offset = 42,
        });

        Assert.True(saved.Success);
        var stored = await context.Mission.AsNoTracking().SingleAsync(m => m.ExternalId == mission.ExternalId);
        Assert.Equal(mission.Id, stored.Id);
        Assert.Equal("Warehouse B", stored.ObjectName);
        Assert.Equal(MissionStateEnum.Active, stored.MissionState);
        var state = await scope.ServiceProvider.GetRequiredService<ISiteSettingsProvider>().GetValueAsync(s => s.IgnisACPStateSettings);
        Assert.Equal(42, state.Offset);
    }

    [Fact]
    public async Task Ignis_acp_redelivery_of_an_unchanged_message_adds_no_second_copy()
    {
        using var scope = await host.NewSignedInRequest();
        var context = scope.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get();
        var mission = new Mission { Id = Guid.NewGuid(), CreatorUserId = UsersIds.AdministratorId, ExternalId = "ACP-" + Guid.NewGuid().ToString("N"), MissionCategory = MissionCategoryEnum.Els, MissionState = MissionStateEnum.Active, StartDate = DateTime.UtcNow };
        context.Mission.Add(mission);
        await context.SaveChangesAsync();
        var service = scope.ServiceProvider.GetRequiredService<IIgnisACPMessageService>();
        var sent = new DateTime(2026, 5, 1, 10, 0, 0, DateTimeKind.Utc);
        IgnisACPMessageContract Delivery(int offset) => new() { MissionExternalId = mission.ExternalId, MessageExternalId = "MSG-" + mission.Id.ToString("N"), Text = "Fire on the second floor", DateCreated = sent, DateModified = sent, Offset = offset };

        await service.SaveMessage(Delivery(50));
        await service.SaveMessage(Delivery(51));

        Assert.Equal(1, await context.Set<Message>().CountAsync(m => m.ExternalId == "MSG-" + mission.Id.ToString("N")));
    }
}
