/*
 * Declares one asynchronous message location update that takes a contract and returns an operation
 * result.
 */
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Messages;

namespace DomainServices.Interfaces.Messages.Internal.MessageUpdate;

internal interface IMessageUpdateLocationSubservice
{
    Task<OperationResultContract> UpdateLocation(MessageLocationUpdateContract contract);
}
