/*
 * Builds an AddExternalMessageContract for the message with the given id.
 */
using DomainServices.Contracts.Messages;

namespace DomainServices.Interfaces.Synchronization.Messages.Creators;

internal interface IAddExternalMessageContractCreator
{
    Task<AddExternalMessageContract> Create(Guid messageId);
}
