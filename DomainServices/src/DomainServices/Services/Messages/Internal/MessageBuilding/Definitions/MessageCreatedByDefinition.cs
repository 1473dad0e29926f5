/*
 * Building part that copies a nullable created-by value into Message.CreatedBy. A null passed to
 * the constructor is written as null, so applying the part clears any value an earlier part set.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites.Messages;
using DomainServices.Interfaces.Messages.Internal.MessageBuilding.Definitions;
using System;

namespace DomainServices.Services.Messages.Internal.MessageBuilding.Definitions;

internal class MessageCreatedByDefinition : IMessageBuildingPartDefinition
{
    public MessageCreatedByEnum? MessageCreatedBy { get; }
    
    public MessageCreatedByDefinition(MessageCreatedByEnum? messageCreatedBy)
    {
        MessageCreatedBy = messageCreatedBy;
    }
    
    public void Apply(Message message)
    {
        if (message == null)
        {
            throw new ArgumentNullException(nameof(message));
        }

        message.CreatedBy = MessageCreatedBy;
    }
}
