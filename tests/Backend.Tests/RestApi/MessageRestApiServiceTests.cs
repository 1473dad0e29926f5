using static Common.Consts;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainServices.Services.Messages.Querying;
using Framework.DataAccess.DataContext;
using Microsoft.Extensions.DependencyInjection;
using MiviZo.RestApi.FilterModels;
using MiviZo.RestApi.Interfaces;

namespace Backend.Tests.RestApi;

[Collection(RestApiHostCollection.Name)]
public class MessageRestApiServiceTests(RestApiHostFixture host)
{
    /// <summary>
    /// A mission of the administrator's site with one message per given status, stored through the
    /// site's own data context.
    /// </summary>
    private static async Task<Guid> StoreMissionWithMessages(IServiceScope scope, params MessageStatusEnum[] statuses)
    {
        var context = scope.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get();
        var mission = new Mission { Id = Guid.NewGuid(), CreatorUserId = UsersIds.AdministratorId, MissionState = MissionStateEnum.Active, StartDate = DateTime.UtcNow };
        context.Mission.Add(mission);
        foreach (var status in statuses)
        {
            context.Messages.Add(new Message { Id = Guid.NewGuid(), MissionId = mission.Id, Status = status, Priority = MessagePriorityEnum.Normal, Text = "Status " + status, TransportWay = MessageTransportWayEnum.Radio });
        }

        await context.SaveChangesAsync();
        return mission.Id;
    }

    [Fact]
    public async Task Messages_of_a_mission_are_listed_and_only_of_that_mission()
    {
        using var scope = await host.NewSignedInRequest();
        var missionId = await StoreMissionWithMessages(scope, MessageStatusEnum.Open, MessageStatusEnum.Sent);
        await StoreMissionWithMessages(scope, MessageStatusEnum.Sent);

        var messages = await scope.ServiceProvider.GetRequiredService<IMessageRestApiService>().Get(missionId);

        Assert.Equal(2, messages.Count);
    }

    [Fact]
    public async Task Message_status_filters_narrow_the_list_of_a_mission()
    {
        using var scope = await host.NewSignedInRequest();
        var missionId = await StoreMissionWithMessages(scope, MessageStatusEnum.Open, MessageStatusEnum.Sent, MessageStatusEnum.Sent);
        var service = scope.ServiceProvider.GetRequiredService<IMessageRestApiService>();

        var sent = await service.Get(new MessageFilterModel { MessageStatus = MessageStatusEnum.Sent }, missionId);
        var notSent = await service.Get(new MessageFilterModel { MessageStatusToExclude = MessageStatusEnum.Sent }, missionId);

        Assert.Equal(2, sent.Count);
        Assert.Equal("Status " + MessageStatusEnum.Open, Assert.Single(notSent).Text);
    }
}

public class ExternalMessageQueryingServiceTests
{
    [Fact]
    public async Task Not_viewed_filter_keeps_only_the_outside_messages_the_receiver_has_not_viewed()
    {
        Message External(MessageViewStatusEnum viewStatus) => new() { Id = Guid.NewGuid(), Category = MessageCategoryEnum.ExternalMessage, Status = MessageStatusEnum.Open, Text = "Mail", ViewStatus = viewStatus, Receiver = new MessageReceiver { Text = "Ops" } };
        Message[] messages = [External(MessageViewStatusEnum.ViewedByReceiver), External(MessageViewStatusEnum.None)];

        var predicate = await new ExternalMessageQueryingService(null, null, null, null, null, null, null, null, null, null, null, null, null, null)
            .CreatePredicate(null, string.Empty, null, IncomingMessageStatusFilterEnum.NotViewed, false, true);

        Assert.Equal([messages[1].Id], messages.Where(predicate.Compile()).Select(m => m.Id));
    }
}
