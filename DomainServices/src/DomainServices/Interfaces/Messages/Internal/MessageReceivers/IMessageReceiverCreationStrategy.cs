/*
 * Internal strategy contract in which DoesMatch decides whether a CreateMessageReceiversDto suits
 * this strategy, and CreateMessageReceivers asynchronously builds the MessageReceiverDto entries.
 */
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Receivers;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Messages.Internal.MessageReceivers
{
    internal interface IMessageReceiverCreationStrategy
    {
        bool DoesMatch(CreateMessageReceiversDto createReceiverDto);

        Task<IEnumerable<MessageReceiverDto>> CreateMessageReceivers(CreateMessageReceiversDto createReceiversDto);
    }
}
