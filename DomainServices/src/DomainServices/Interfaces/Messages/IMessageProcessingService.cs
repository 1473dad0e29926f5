/*
 * Changes a message's processing status from a contract and returns an operation result.
 */
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Messages;

namespace DomainServices.Interfaces.Messages;

public interface IMessageProcessingService
{
    Task<OperationResultContract> ChangeProcessingStatus(MessageStatusProcessingContract changeStatusMessageContract);
}
