/*
 * Message building part that sets a message's type and, optionally, its subtype, throwing on a
 * null message.
 */
namespace DomainServices.Services.Messages.Internal.MessageBuilding.Definitions;

using System;

using DomainModel.Entitites.Messages;

using Interfaces.Messages.Internal.MessageBuilding.Definitions;

internal class MessageTypeAndSubtypeDefinition : IMessageBuildingPartDefinition
{
    public Guid MessageTypeId { get; }
    public Guid? MessageSubTypeId { get; }

    /// <summary>
    /// With this constructor MessageSubTypeId stays null, so Apply sets only the type.
    /// </summary>
    public MessageTypeAndSubtypeDefinition(Guid messageTypeId)
    {
        MessageTypeId = messageTypeId;
    }

    public MessageTypeAndSubtypeDefinition(Guid messageTypeId, Guid messageSubTypeId)
    {
        MessageTypeId = messageTypeId;
        MessageSubTypeId = messageSubTypeId;
    }

    public void Apply(Message message)
    {
        if (message == null)
        {
            throw new ArgumentNullException(nameof(message));
        }

        message.MessageTypeId = MessageTypeId;
        // A subtype is written only when one was given. Otherwise the message keeps its existing
        // MessageSubTypeId, even though the type itself may change.
        if (MessageSubTypeId.HasValue)
        {
            message.MessageSubTypeId = MessageSubTypeId;
        }
    }
}
