using static Common.Consts;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainServices.Services.Messages.Querying;
using Framework.DataAccess.DataContext;
using Microsoft.Extensions.DependencyInjection;
using DomainServices.Contracts.Messages;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Process;
using DomainServices.Dto.Messages.Receivers;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Services.Messages;
using Microsoft.EntityFrameworkCore;
using Moq;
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

    [Fact]
    public async Task A_message_without_a_sender_is_taken_into_processing_with_a_processing_note()
    {
        using var scope = await host.NewSignedInRequest();
        var context = scope.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get();
        var missionId = await StoreMissionWithMessages(scope);
        var message = new Message { Id = Guid.NewGuid(), MissionId = missionId, Category = MessageCategoryEnum.Message, Status = MessageStatusEnum.Open, Priority = MessagePriorityEnum.Normal, Text = "Water", TransportWay = MessageTransportWayEnum.Radio, Receiver = new MessageReceiver { Text = "Ops" } };
        var role = new Role { Id = Guid.NewGuid(), Name = "Dispatch " + Guid.NewGuid().ToString("N")[..6], SiteId = host.SiteId };
        context.AddRange(message, role);
        await context.SaveChangesAsync();

        // The note's receiver and sender are answered by stand-ins, as their matching needs a licence this host has not.
        var receivers = new Mock<IMessageReceiverSubservice>();
        receivers.Setup(r => r.CreateMatchingMessageReceivers(It.IsAny<CreateMessageReceiversDto>())).ReturnsAsync([new TextMessageReceiverDto("Desk", false)]);
        var senders = new Mock<IMessageSenderSubservice>();
        senders.Setup(r => r.CreateMessageSender(It.IsAny<CreateMessageSenderDto>())).ReturnsAsync(new MessageSenderDto { Text = "Ops" });

        var result = await ActivatorUtilities.CreateInstance<MessageProcessingService>(scope.ServiceProvider, receivers.Object, senders.Object).ChangeProcessingStatus(new MessageStatusProcessingContract
        {
            MessageId = message.Id, MissionId = missionId, RoleId = role.Id, MessageProcessingStatus = MessageProcessingStatusEnum.InProcess, MessageProcessingText = "On it"
        });

        Assert.True(result.Success);
        Assert.Equal(MessageStatusEnum.InProcess, context.Messages.AsNoTracking().Single(m => m.Id == message.Id).Status);
        Assert.Single(context.Messages.AsNoTracking().Where(m => m.ParentMessageId == message.Id));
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
