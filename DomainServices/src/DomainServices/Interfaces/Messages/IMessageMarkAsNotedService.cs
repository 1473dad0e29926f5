/*
 * Marks a message as noted from a contract and returns an operation result.
 */
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Messages;

namespace DomainServices.Interfaces.Messages;

public interface IMessageMarkAsNotedService
{
    Task<OperationResultContract> MarkAsNoted(MessageMarkAsNotedContract contract);
}
