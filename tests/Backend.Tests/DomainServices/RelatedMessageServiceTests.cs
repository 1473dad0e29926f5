using Backend.Tests.RestApi;
using Common.Enums.EntityEnums;
using Common.Roles;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Messages;
using DomainServices.Contracts.Overview;
using DomainServices.Interfaces.Messages;
using DomainServices.Interfaces.Mission;
using DomainServices.Security.Roles;
using Framework.DataAccess.DataContext;
using Microsoft.Extensions.DependencyInjection;
using static Common.Consts;

namespace Backend.Tests.DomainServicesRules;

/// <summary>
/// Related messages of message list entries, resolved from the program's container behind the licence filter.
/// </summary>
[Collection(RestApiHostCollection.Name)]
public class RelatedMessageServiceTests(RestApiHostFixture host)
{
    [Fact]
    public async Task Each_overview_entry_lists_the_messages_it_is_related_to()
    {
        using var scope = await host.NewSignedInRequest();
        var context = scope.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get();
        var mission = new Mission { Id = Guid.NewGuid(), CreatorUserId = UsersIds.AdministratorId, MissionState = MissionStateEnum.Active, StartDate = DateTime.UtcNow };
        Message[] messages = [.. new[] { "Fire", "Smoke", "Water" }.Select(text =>
            new Message { Id = Guid.NewGuid(), MissionId = mission.Id, Status = MessageStatusEnum.Open, Priority = MessagePriorityEnum.Normal, Text = text, TransportWay = MessageTransportWayEnum.Radio })];
        context.Mission.Add(mission);
        context.Messages.AddRange(messages);
        context.MessageRelations.Add(new MessageRelation { MessageId = messages[0].Id, OtherMessageId = messages[1].Id });
        await context.SaveChangesAsync();

        var overview = await scope.ServiceProvider.GetRequiredService<IRelatedMessageService>()
            .GetRelatedMessagesForMessageContractListAsync([.. messages.Select(m => new OverviewMessageContract { Id = m.Id })]);

        Assert.Equal([["Smoke"], ["Fire"], []], overview.Select(o => o.RelatedMessage.Select(r => r.Text).ToArray()));
    }

    [Fact]
    public async Task An_overview_entry_offers_the_news_flag_to_a_role_with_the_news_right_alone()
    {
        using var scope = await host.NewSignedInRequest();
        var context = scope.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get();
        var mission = new Mission { Id = Guid.NewGuid(), CreatorUserId = UsersIds.AdministratorId, MissionState = MissionStateEnum.Active, StartDate = DateTime.UtcNow };
        var role = new Role { Id = Guid.NewGuid(), Name = "News desk " + Guid.NewGuid().ToString("N")[..6], SiteId = host.SiteId, Functions = RoleFunctionEnum.NewsFeaturesEditingNews };
        context.Mission.Add(mission);
        context.AddRange(role, new Message { Id = Guid.NewGuid(), MissionId = mission.Id, MessageGroupKey = Guid.NewGuid(), Status = MessageStatusEnum.Open, Priority = MessagePriorityEnum.Normal, Text = "Fire", TransportWay = MessageTransportWayEnum.Radio });
        await context.SaveChangesAsync();
        await scope.ServiceProvider.GetRequiredService<IRoleConfigurationManager>().RefreshRoleConfigurations(notifyClients: false);

        var overview = await scope.ServiceProvider.GetRequiredService<IOverviewService>().GetMessages(new OverviewFilterContract
        {
            MissionId = mission.Id, RoleId = role.Id, ActiveRoleIds = [role.Id], Incoming = true, Outgoing = true, Note = true, Open = true,
            FilterRoleDepartmentSender = ["empty_sender"], FilterRoleDepartmentReceiver = ["empty_receiver"],
        });

        var entry = Assert.Single(overview.Messages);
        Assert.Equal((true, false), (entry.CanUpdateNewsMessageFlag, entry.CanUpdateSituationReportFlag));
    }
}
