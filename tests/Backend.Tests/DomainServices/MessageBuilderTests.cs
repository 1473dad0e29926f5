using Common.Enums.EntityEnums;
using DomainModel.Entitites.Messages;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Process;
using DomainServices.Dto.Messages.Receivers;
using DomainServices.Services.Messages.Internal.MessageBuilding;
using DomainServices.Interfaces.Synchronization.Messages;
using DomainServices.Notifications;
using DomainServices.Services.Messages.Internal;
using DomainServices.Services.Messages.Internal.MessageBuilding.Definitions;
using DomainServices.Services.Messages.Synchronization;
using Framework.DataAccess.DataContext.Repositories;
using MediatR;
using Moq;

namespace Backend.Tests.DomainServicesRules;

public class MessageBuilderTests
{
    private static readonly DateTime Date = new(2026, 3, 1, 10, 0, 0, DateTimeKind.Utc);

    [Fact]
    public void Builder_applies_the_parts_of_a_sent_system_note_to_one_message()
    {
        var roleId = Guid.NewGuid();
        var senderRoleId = Guid.NewGuid();

        var message = new MessageBuilder()
            .Add(new MessageCreatorRoleIdDefinition(senderRoleId))
            .Add(new MessageTextDefinition("Sector 2 formed"))
            .Add(new MessageCategoryDefinition(MessageCategoryEnum.SystemNote))
            .Add(new MessagePriorityDefinition(MessagePriorityEnum.Low))
            .AddIfNotNull(new MessageReceiverDefinition(new RoleMessageReceiverDto(roleId, "Command", isCC: false)))
            .Add(new MessageSenderDefinition(new MessageSenderDto { RoleId = senderRoleId, Text = "Dispatch" }))
            .AddStatusAndDate(MessageStatusEnum.Completed, Date, isMessageSentAsynchronously: false)
            .Create();

        Assert.Equal("Sector 2 formed", message.Text);
        Assert.Equal(MessageCategoryEnum.SystemNote, message.Category);
        Assert.Equal(senderRoleId, message.CreatorRoleId);
        Assert.Equal(roleId, message.Receiver.RoleId);
        Assert.Equal("Command", message.Receiver.Text);
        Assert.Equal(senderRoleId, message.Sender.RoleId);
        Assert.Equal(MessageStatusEnum.Completed, message.Status);
        Assert.Equal(Date, message.DateCreated);
        Assert.Equal(Date, message.DateSent);
        Assert.Equal(Date, message.DateCompleted);
    }

    [Fact]
    public void Asynchronous_sending_waits_to_be_sent_and_has_no_sent_date()
    {
        var message = new MessageBuilder().AddStatusAndDate(MessageStatusEnum.Completed, Date, isMessageSentAsynchronously: true).Create();

        Assert.Equal(MessageStatusEnum.ToSend, message.Status);
        Assert.Null(message.DateSent);
        Assert.Null(message.DateCompleted);
    }

    [Fact]
    public void Storybook_print_is_stored_as_not_used_instead_of_the_given_status()
    {
        var message = new MessageBuilder().AddStatusAndDate(MessageStatusEnum.Completed, Date, false, isStorybookMessagePrint: true).Create();

        Assert.Equal(MessageStatusEnum.NotUsed, message.Status);
        Assert.Equal(Date, message.DateSent);
    }

    [Fact]
    public void Free_text_receiver_is_flagged_as_email_and_an_empty_one_sets_no_receiver()
    {
        var toEmail = new MessageBuilder().Add(new MessageReceiverDefinition(new TextMessageReceiverDto("ops@example.org", isCC: true))).Create();
        var toBlank = new MessageBuilder().Add(new MessageReceiverDefinition(TextMessageReceiverDto.CreateEmpty())).Create();

        Assert.True(toEmail.Receiver.IsEmail);
        Assert.True(toEmail.Receiver.IsCC);
        Assert.Null(toBlank.Receiver);
    }

    [Fact]
    public void Message_text_must_not_be_blank()
    {
        Assert.Throws<ArgumentException>(() => new MessageTextDefinition("  "));
    }
}

public class MessageMarkerSubserviceTests
{
    [Fact]
    public async Task Marker_of_a_message_not_sent_yet_is_published_without_a_send_date()
    {
        var message = new Message { Id = Guid.NewGuid(), MissionId = Guid.NewGuid(), SiteId = Guid.NewGuid(), Status = MessageStatusEnum.ToSend, Text = "Planned" };
        var messages = new Mock<IRepository<Message>>();
        messages.Setup(r => r.GetSingleByIdAsync(message.Id, It.IsAny<string[]>())).ReturnsAsync(message);
        var mediator = new Mock<IMediator>();
        var synchronization = Mock.Of<IMessageSynchronizationContextProvider>(p => p.GetContext(true) == new MessageSynchronizationContext(null, null));

        await new MessageMarkerSubservice(null, messages.Object, mediator.Object, synchronization, null)
            .UpdateMarkerAsync(new UpdateMessageMarkerDto { Id = message.Id, MapLatitude = 50.1, MapLongitude = 14.4 }, updateHistory: false);

        var updated = Assert.IsType<MessageMarkerUpdated>(Assert.Single(mediator.Invocations).Arguments[0]);
        Assert.Equal(message.Id, updated.MessageId);
        Assert.Null(updated.DateSent);
    }
}
