/*
 * Wraps the injected validator's true/false checks in OperationResultContract values that carry a
 * readable failure message. ValidateMessageCategory makes one check. ValidateStatusTransition
 * makes three checks in a fixed order and returns at the first one that fails, so a caller sees
 * only one reason. When every check passes, a result built with no arguments is returned.
 */
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Messages.Internal;

namespace DomainServices.Services.Messages.Internal;

public class MessageProcessingValidationSubservice : IMessageProcessingValidationSubservice
{
    private readonly IMessageProcessingValidatorSubservice validator;

    public MessageProcessingValidationSubservice(
        IMessageProcessingValidatorSubservice validator) {
        this.validator = validator;
    }

    /// <summary>
    /// The validator accepts a category that is either processable or completable, and the failure
    /// message names the rejected value.
    /// </summary>
    public OperationResultContract ValidateMessageCategory(MessageCategoryEnum messageCategory) {
        var isValid = validator.IsMessageCategoryValid(messageCategory);
        if (!isValid) {
            return new OperationResultContract(success: false, message: $"Cannot process a message of category '{messageCategory}'.");
        }
        return new OperationResultContract();
    }

    public OperationResultContract ValidateStatusTransition(
        MessageProcessingStatusEnum sourceStatus,
        MessageProcessingStatusEnum targetStatus) {
        // The defined check runs first, so a numeric status that matches no enum member is
        // reported as invalid rather than as a disallowed source status.
        var isDefined = validator.IsStatusDefined(sourceStatus);
        if (!isDefined) {
            return new OperationResultContract(success: false, message: $"Message status '{sourceStatus}' is not valid for message processing.");
        }

        var sourceStatusIsValid = validator.IsSourceStatusValid(sourceStatus);
        if (!sourceStatusIsValid) {
            return new OperationResultContract(success: false, message: $"Cannot process a message in '{sourceStatus}' status.");
        }

        var targetStatusIsValid = validator.IsTargetStatusValid(targetStatus);
        if (!targetStatusIsValid) {
            return new OperationResultContract(success: false, message: $"Cannot move a message into '{targetStatus}' status.");
        }

        return new OperationResultContract();
    }
}
