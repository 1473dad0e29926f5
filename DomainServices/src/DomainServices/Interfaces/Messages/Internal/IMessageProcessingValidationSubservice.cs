/*
 * Validates a message category and a source-to-target processing-status transition, each reporting
 * through an OperationResultContract instead of a bool.
 */
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Common;

namespace DomainServices.Interfaces.Messages.Internal;

public interface IMessageProcessingValidationSubservice
{
    OperationResultContract ValidateMessageCategory(MessageCategoryEnum messageCategory);
    OperationResultContract ValidateStatusTransition(MessageProcessingStatusEnum sourceStatus, MessageProcessingStatusEnum targetStatus);
}
