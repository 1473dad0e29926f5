/*
 * Building part that assigns a nullable creator role id, captured at construction, to
 * Message.CreatorRoleId. A null id overwrites any earlier value, and a null message throws
 * ArgumentNullException.
 */
using DomainModel.Entitites.Messages;
using DomainServices.Interfaces.Messages.Internal.MessageBuilding.Definitions;
using System;

namespace DomainServices.Services.Messages.Internal.MessageBuilding.Definitions;

internal class MessageCreatorRoleIdDefinition : IMessageBuildingPartDefinition
{
    public Guid? CreatorRoleId { get; }
    
    public MessageCreatorRoleIdDefinition(Guid? creatorRoleId)
    {
        CreatorRoleId = creatorRoleId;
    }

    public void Apply(Message message)
    {
        if (message == null)
        {
            throw new ArgumentNullException(nameof(message));
        }

        message.CreatorRoleId = CreatorRoleId;
    }
}
