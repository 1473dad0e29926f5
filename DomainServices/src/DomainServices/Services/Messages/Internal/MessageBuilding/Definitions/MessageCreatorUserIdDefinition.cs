/*
 * Building part that writes the nullable creator user id given to the constructor into
 * Message.CreatorUserId each time Apply runs. A null id is written as null rather than skipped.
 */
using DomainModel.Entitites.Messages;
using DomainServices.Interfaces.Messages.Internal.MessageBuilding.Definitions;
using System;

namespace DomainServices.Services.Messages.Internal.MessageBuilding.Definitions;

internal class MessageCreatorUserIdDefinition : IMessageBuildingPartDefinition
{
    public Guid? CreatorUserId { get; }
    
    public MessageCreatorUserIdDefinition(Guid? creatorUserId)
    {
        CreatorUserId = creatorUserId;
    }

    public void Apply(Message message)
    {
        if (message == null)
        {
            throw new ArgumentNullException(nameof(message));
        }

        message.CreatorUserId = CreatorUserId;
    }
}
