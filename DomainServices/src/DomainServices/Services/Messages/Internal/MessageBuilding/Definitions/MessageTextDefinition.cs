/*
 * Message building part that sets the message text, requiring non-blank text.
 */
namespace DomainServices.Services.Messages.Internal.MessageBuilding.Definitions;

using System;

using DomainModel.Entitites.Messages;

using Interfaces.Messages.Internal.MessageBuilding.Definitions;

internal class MessageTextDefinition : IMessageBuildingPartDefinition
{
    public string MessageText { get; }

    public MessageTextDefinition(string messageText)
    {
        // Null, empty or whitespace text throws at construction, so Apply always writes real text.
        // The nullable text definition is the part that accepts null.
        if (string.IsNullOrWhiteSpace(messageText))
        {
            throw new ArgumentException("message", nameof(messageText));
        }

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
