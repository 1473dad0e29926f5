/*
 * Message building part that copies a fixed external id onto a Message when applied. The id is
 * stored as given, so a null id clears the message's ExternalId.
 */
namespace DomainServices.Services.Messages.Internal.MessageBuilding.Definitions;

using System;

using DomainModel.Entitites.Messages;

using Interfaces.Messages.Internal.MessageBuilding.Definitions;

public class MessageExternalIdDefinition : IMessageBuildingPartDefinition
{
    public string ExternalId { get; }

    public MessageExternalIdDefinition(string externalId)
    {
        ExternalId = externalId;
    }

    public void Apply(Message message)
    {
        if (message == null)
        {
            throw new ArgumentNullException(nameof(message));
        }

        message.ExternalId = ExternalId;
    }
}
