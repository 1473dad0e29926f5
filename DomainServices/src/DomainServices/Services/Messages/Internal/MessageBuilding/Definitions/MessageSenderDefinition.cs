/*
 * Message building part that maps a sender DTO onto the Message's Sender entity, throwing on a
 * null message.
 */
namespace DomainServices.Services.Messages.Internal.MessageBuilding.Definitions;

using System;

using Dto.Messages.Process;

using DomainModel.Entitites.Messages;

using Interfaces.Messages.Internal.MessageBuilding.Definitions;

internal class MessageSenderDefinition : IMessageBuildingPartDefinition
{
    public MessageSenderDto MessageSenderDto { get; }

    public MessageSenderDefinition(MessageSenderDto messageSenderDto)
    {
        MessageSenderDto = messageSenderDto;
    }

    public void Apply(Message message)
    {
        if (message == null)
        {
            throw new ArgumentNullException(nameof(message));
        }

        // A null sender DTO is allowed and leaves the message's Sender as it was. Otherwise the
        // result of ToEntity<MessageSender> replaces the existing sender.
        if (MessageSenderDto != null)
        {
            message.Sender = MessageSenderDto.ToEntity<MessageSender>();
        }
    }
}
