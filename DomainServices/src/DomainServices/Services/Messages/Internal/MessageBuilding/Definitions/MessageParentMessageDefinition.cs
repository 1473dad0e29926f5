/*
 * Message building part that links a Message to a parent by writing the stored parent message id
 * when applied. A null message throws, and Guid.Empty is written without any check.
 */
namespace DomainServices.Services.Messages.Internal.MessageBuilding.Definitions;

using System;

using DomainModel.Entitites.Messages;

using Interfaces.Messages.Internal.MessageBuilding.Definitions;

internal class MessageParentMessageDefinition : IMessageBuildingPartDefinition
{
    public Guid ParentMessageId { get; }

    public MessageParentMessageDefinition(Guid parentMessageId)
    {
        ParentMessageId = parentMessageId;
    }

    public void Apply(Message message)
    {
        if (message == null)
        {
            throw new ArgumentNullException(nameof(message));
        }

        message.ParentMessageId = ParentMessageId;
    }
}
