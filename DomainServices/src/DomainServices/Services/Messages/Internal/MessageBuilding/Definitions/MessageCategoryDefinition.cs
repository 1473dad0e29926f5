/*
 * Building part that writes a category, fixed at construction, into Message.Category when applied.
 * Apply throws ArgumentNullException for a null message and leaves every other field of the
 * message untouched.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites.Messages;
using DomainServices.Interfaces.Messages.Internal.MessageBuilding.Definitions;
using System;

namespace DomainServices.Services.Messages.Internal.MessageBuilding.Definitions;

internal class MessageCategoryDefinition : IMessageBuildingPartDefinition
{
    public MessageCategoryEnum MessageCategory { get; }
    
    public MessageCategoryDefinition(MessageCategoryEnum messageCategory)
    {
        MessageCategory = messageCategory;
    }

    public void Apply(Message message)
    {
        if (message == null)
        {
            throw new ArgumentNullException(nameof(message));
        }

        message.Category = MessageCategory;
    }
}
