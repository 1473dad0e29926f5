/*
 * Message building part that sets the message text to the captured value, which may be null, so
 * applying it can clear the text entirely, unlike the text definition that rejects blank input.
 */
namespace DomainServices.Services.Messages.Internal.MessageBuilding.Definitions;

using System;

using DomainModel.Entitites.Messages;

using Interfaces.Messages.Internal.MessageBuilding.Definitions;

internal class MessageNullableTextDefinition : IMessageBuildingPartDefinition
{
    public string MessageText { get; }

    public MessageNullableTextDefinition(string? messageText)
    {
        MessageText = messageText;
    }

    public void Apply(Message message)
    {
        if (message == null)
        {
            throw new ArgumentNullException(nameof(message));
        }

        message.Text = MessageText;
    }
}
