/*
 * Message building part that sets the message priority when applied, throwing on a null message.
 */
namespace DomainServices.Services.Messages.Internal.MessageBuilding.Definitions;

using System;

using global::Common.Enums.EntityEnums;

using DomainModel.Entitites.Messages;

using Interfaces.Messages.Internal.MessageBuilding.Definitions;

internal class MessagePriorityDefinition : IMessageBuildingPartDefinition
{
    public MessagePriorityEnum MessagePriority { get; }

    public MessagePriorityDefinition(MessagePriorityEnum? messagePriority)
    {
        // A missing priority falls back to Normal, so Apply always writes a priority, and a null
        // input gives Normal rather than an error.
        MessagePriority = messagePriority ?? MessagePriorityEnum.Normal;
    }

    public void Apply(Message message)
    {
        if (message == null)
        {
            throw new ArgumentNullException(nameof(message));
        }

        message.Priority = MessagePriority;
    }
}
