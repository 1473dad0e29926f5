/*
 * Builds the location update contract for the message with the given id.
 */
using DomainServices.Contracts.Messages;

namespace DomainServices.Interfaces.Synchronization.Messages.Creators;

internal interface IMessageLocationUpdateContractCreator
{
    Task<MessageLocationUpdateContract> Create(Guid messageId);
}
