/*
 * Building part that sets Message.Direction. A null constructor argument is resolved to Outgoing
 * once, at construction, so Apply always writes a concrete direction.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites.Messages;
using DomainServices.Interfaces.Messages.Internal.MessageBuilding.Definitions;
using System;

namespace DomainServices.Services.Messages.Internal.MessageBuilding.Definitions;

internal class MessageDirectionDefinition : IMessageBuildingPartDefinition
{
    public MessageDirectionEnum MessageDirection { get; }
    
    public MessageDirectionDefinition(MessageDirectionEnum? messageDirection)
    {
        // For example, new MessageDirectionDefinition(null) stores Outgoing, while an explicit
        // value is stored unchanged.
        MessageDirection = messageDirection ?? MessageDirectionEnum.Outgoing;
    }
    
    public void Apply(Message message)
    {
        if (message == null)
        {
            throw new ArgumentNullException(nameof(message));
        }
        
        message.Direction = MessageDirection;
    }
}
