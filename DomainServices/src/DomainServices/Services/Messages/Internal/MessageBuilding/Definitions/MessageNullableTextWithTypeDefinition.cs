/*
 * Message building part that writes text prefixed by a type label, as "Type: text". The label must
 * be non-blank and is checked at construction, while the text itself may be null.
 */
namespace DomainServices.Services.Messages.Internal.MessageBuilding.Definitions;

using System;

using DomainModel.Entitites.Messages;

using Interfaces.Messages.Internal.MessageBuilding.Definitions;

internal class MessageNullableTextWithTypeDefinition : IMessageBuildingPartDefinition
{
    public string MessageText { get; }
    public string? MessageTypeText { get; }

    public MessageNullableTextWithTypeDefinition(string? messageText, string? messageTypeText)
    {
        if (string.IsNullOrWhiteSpace(messageTypeText))
        {
            throw new ArgumentException("message", nameof(messageTypeText));
        }

        MessageText = messageText;
        MessageTypeText = messageTypeText;
    }

    public void Apply(Message message)
    {
        if (message == null)
        {
            throw new ArgumentNullException(nameof(message));
        }

        // Example: type "Info" and text "Road closed" give "Info: Road closed". A null text
        // interpolates as empty, giving "Info: ".
        message.Text = $"{MessageTypeText}: {MessageText}";
    }
}
