using Backend.Tests.RestApi;
using Common.Enums.EntityEnums;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Messages;
using DomainServices.Interfaces.Messages;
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
}
