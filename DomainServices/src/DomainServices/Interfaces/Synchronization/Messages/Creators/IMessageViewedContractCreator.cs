/*
 * Builds the viewed contract for one message id.
 */
using DomainServices.Contracts.Messages;

namespace DomainServices.Interfaces.Synchronization.Messages.Creators;

internal interface IMessageViewedContractCreator
{
    Task<MessageViewedContract> Create(Guid messageId);
}
