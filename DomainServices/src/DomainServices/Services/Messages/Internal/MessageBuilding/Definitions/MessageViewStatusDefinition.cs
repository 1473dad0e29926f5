/*
 * Message building part that adds a view-status flag to a Message, throwing on a null message.
 */
namespace DomainServices.Services.Messages.Internal.MessageBuilding.Definitions;

using System;

using global::Common.Enums.EntityEnums;

using DomainModel.Entitites.Messages;

using Interfaces.Messages.Internal.MessageBuilding.Definitions;

internal class MessageViewStatusDefinition : IMessageBuildingPartDefinition
{
    public MessageViewStatusEnum MessageViewStatus { get; }

    public MessageViewStatusDefinition(MessageViewStatusEnum messageViewStatus)
    {
        MessageViewStatus = messageViewStatus;
    }

    public void Apply(Message message)
    {
        if (message == null)
        {
            throw new ArgumentNullException(nameof(message));
        }

        // Bitwise OR adds the given flags to those already set instead of replacing them. Repeated
        // applies therefore accumulate, and this part can never clear a flag.
        message.ViewStatus |= MessageViewStatus;
    }
}
