/*
 * Builds a list of flag update contracts for one message id, unlike the single-contract flag
 * creators.
 */
using DomainServices.Contracts.Messages;

namespace DomainServices.Interfaces.Synchronization.Messages.Creators;

internal interface IFavouriteMessageFlagUpdateContractCreator
{
    Task<List<MessageFlagUpdateContract>> Create(Guid messageId);
}
