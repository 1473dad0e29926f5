/*
 * Routes adding a message to the first registered strategy whose CanBeApplied accepts it, so
 * registration order decides which one runs when several match.
 */
using DomainServices.Contracts.Messages;
using DomainServices.Dto.Messages;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Messages.Internal.MessageAddingStrategies;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DomainServices.Services.Messages.Internal;

internal class MessageAddingSubservice : IMessageAddingSubservice
{
    private readonly IEnumerable<IMessageAddingStrategy> messageAddingStrategies;

    public MessageAddingSubservice(IEnumerable<IMessageAddingStrategy> messageAddingStrategies)
    {
        this.messageAddingStrategies = messageAddingStrategies;
    }

    public async Task<AddMessageResultContract> AddMessage(AddMessageDto messageDto, Guid roleId)
    {
        var messageAddingStrategy = messageAddingStrategies.FirstOrDefault(s => s.CanBeApplied(messageDto));
        // Without a matching strategy the message category is unsupported and nothing is added.
        if (messageAddingStrategy == null)
        {
            throw new NotSupportedException("Message cannot be added - message category not supported.");
        }

        return await messageAddingStrategy.AddMessage(messageDto, roleId);
    }
}
