/*
 * Builds one flag update contract for the given message id.
 */
using DomainServices.Contracts.Messages;

namespace DomainServices.Interfaces.Synchronization.Messages.Creators;

internal interface INewsMessageFlagUpdateContractCreator
{
    Task<MessageFlagUpdateContract> Create(Guid messageId);
}
