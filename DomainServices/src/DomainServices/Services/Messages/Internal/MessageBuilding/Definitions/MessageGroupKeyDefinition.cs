/*
 * Message building part that stamps a fixed group key onto a Message when applied, throwing if the
 * message is null. The key is a non-nullable Guid, so Guid.Empty is written as is.
 */
namespace DomainServices.Services.Messages.Internal.MessageBuilding.Definitions;

using System;

using DomainModel.Entitites.Messages;

using Interfaces.Messages.Internal.MessageBuilding.Definitions;

internal class MessageGroupKeyDefinition : IMessageBuildingPartDefinition
{
    public Guid MessageGroupKey { get; }

    public MessageGroupKeyDefinition(Guid messageGroupKey)
    {
        MessageGroupKey = messageGroupKey;
    }

    public void Apply(Message message)
    {
        if (message == null)
        {
            throw new ArgumentNullException(nameof(message));
        }

        message.MessageGroupKey = MessageGroupKey;
    }
}
