/*
 * Building part that writes a non-nullable Guid, fixed at construction, into Message.CrmTaskId.
 * The constructor accepts any Guid, including Guid.Empty, without checking it.
 */
using DomainModel.Entitites.Messages;
using DomainServices.Interfaces.Messages.Internal.MessageBuilding.Definitions;
using System;

namespace DomainServices.Services.Messages.Internal.MessageBuilding.Definitions;

internal class MessageCrmTaskDefinition : IMessageBuildingPartDefinition
{
    public Guid CrmTaskId { get; }

    public MessageCrmTaskDefinition(Guid crmTaskId)
    {
        CrmTaskId = crmTaskId;
    }

    public void Apply(Message message)
    {
        if (message == null)
        {
            throw new ArgumentNullException(nameof(message));
        }

        message.CrmTaskId = CrmTaskId;
    }
}
