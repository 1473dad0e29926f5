/*
 * Building part that stamps an accuracy value, fixed at construction, onto a Message by copying it
 * into Message.Accuracy on each Apply, so one instance can be applied to several messages.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites.Messages;
using DomainServices.Interfaces.Messages.Internal.MessageBuilding.Definitions;
using System;

namespace DomainServices.Services.Messages.Internal.MessageBuilding.Definitions;

internal class MessageAccuracyDefinition : IMessageBuildingPartDefinition
{
    public MessageAccuracyEnum MessageAccuracy { get; }
    
    public MessageAccuracyDefinition(MessageAccuracyEnum messageAccuracy)
    {
        MessageAccuracy = messageAccuracy;
    }
    
    public void Apply(Message message)
    {
        if (message == null)
        {
            throw new ArgumentNullException(nameof(message));
        }
        
        message.Accuracy = MessageAccuracy;
    }
}
