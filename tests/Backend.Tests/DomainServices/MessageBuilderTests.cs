using Common.Enums.EntityEnums;
using DomainServices.Dto.Messages.Process;
using DomainServices.Dto.Messages.Receivers;
using DomainServices.Services.Messages.Internal.MessageBuilding;
using DomainServices.Services.Messages.Internal.MessageBuilding.Definitions;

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
