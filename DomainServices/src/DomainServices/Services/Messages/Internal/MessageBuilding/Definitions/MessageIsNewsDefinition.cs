/*
 * Message building part that sets the message's news flag to the value captured at construction,
 * so applying it with false actively clears a flag that was set before.
 */
namespace DomainServices.Services.Messages.Internal.MessageBuilding.Definitions;

using System;

using DomainModel.Entitites.Messages;

using Interfaces.Messages.Internal.MessageBuilding.Definitions;

public class MessageIsNewsDefinition : IMessageBuildingPartDefinition
{
    public bool IsNewsMessage { get; }

    public MessageIsNewsDefinition(bool isNewsMessage)
    {
        IsNewsMessage = isNewsMessage;
    }

    public void Apply(Message message)
    {
        if (message == null)
        {
            throw new ArgumentNullException(nameof(message));
        }

        message.IsNewsMessage = IsNewsMessage;
    }
}
