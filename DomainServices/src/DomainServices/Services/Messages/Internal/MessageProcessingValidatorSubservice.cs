/*
 * Decides whether a message may be processed or completed, using static sets of allowed
 * categories, source statuses and target statuses. CanProcess and CanComplete each combine three
 * checks: the message category, a status transition toward InProcess or Completed, and a
 * permission rule for quality managers. A source status passes if it is a defined enum value and
 * is either in the allowed source set or met while the current synchronization context is handling
 * a synchronization event. The injected context provider is read on each source status check and
 * is the only state outside the static sets.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Common.Enums.EntityEnums;
using Common.Roles;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Dto.Messages.Querying;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Synchronization.Messages;

namespace DomainServices.Services.Messages.Internal;

public class MessageProcessingValidatorSubservice : IMessageProcessingValidatorSubservice
{
    private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;

    public MessageProcessingValidatorSubservice(
        IMessageSynchronizationContextProvider messageSynchronizationContextProvider) {
        this.messageSynchronizationContextProvider = messageSynchronizationContextProvider;
    }

    /// <summary>
    /// Categories for which CanProcess can return true.
    /// </summary>
    private static readonly ImmutableHashSet<MessageCategoryEnum> processableMessageCategories = new HashSet<MessageCategoryEnum> {
        MessageCategoryEnum.ExternalMessage,
        MessageCategoryEnum.Message,
        MessageCategoryEnum.Message,
        MessageCategoryEnum.ExternalMessage,
        MessageCategoryEnum.ExternalMessage,
        MessageCategoryEnum.ExternalMessage,
        MessageCategoryEnum.ExternalMessage,
        MessageCategoryEnum.ExternalMessage
    }.ToImmutableHashSet();

    private static readonly ImmutableHashSet<MessageCategoryEnum> completableMessageCategories = new HashSet<MessageCategoryEnum> {
        MessageCategoryEnum.ExternalMessage,
        MessageCategoryEnum.Message,
        MessageCategoryEnum.Message,
        MessageCategoryEnum.ExternalMessage,
        MessageCategoryEnum.ExternalMessage,
        MessageCategoryEnum.ExternalMessage,
        MessageCategoryEnum.ExternalMessage,
        MessageCategoryEnum.ExternalMessage
    }.ToImmutableHashSet();

    /// <summary>
    /// Statuses a message may leave in a normal transition. A status not listed here, such as
    /// Completed, passes IsSourceStatusValid only while a synchronization event is being handled.
    /// </summary>
    private static readonly ImmutableHashSet<MessageProcessingStatusEnum> allowedSourceStatuses = new HashSet<MessageProcessingStatusEnum> {
        MessageProcessingStatusEnum.Open,
        MessageProcessingStatusEnum.InProcess,
        MessageProcessingStatusEnum.Canceled,
        MessageProcessingStatusEnum.Open,
        MessageProcessingStatusEnum.Open,
        MessageProcessingStatusEnum.Canceled,
        MessageProcessingStatusEnum.Open
    }.ToImmutableHashSet();

    private static readonly ImmutableHashSet<MessageProcessingStatusEnum> allowedTargetStatuses = new HashSet<MessageProcessingStatusEnum> {
        MessageProcessingStatusEnum.InProcess,
        MessageProcessingStatusEnum.Completed
    }.ToImmutableHashSet();

    public bool IsMessageCategoryProcessableValid(MessageCategoryEnum category) {
        return processableMessageCategories.Contains(category);
    }

    public bool IsMessageCategoryCompleteValid(MessageCategoryEnum category) {
        return completableMessageCategories.Contains(category);
    }

    /// <summary>
    /// A category in either set passes, and this is the check the validation wrapper uses to accept
    /// a category.
    /// </summary>
    public bool IsMessageCategoryValid(MessageCategoryEnum category) {
        return IsMessageCategoryProcessableValid(category) || IsMessageCategoryCompleteValid(category);
    }

    public bool IsStatusDefined(MessageProcessingStatusEnum status) {
        // Catches numeric values cast into the enum that match no named member, which the casts in
        // CanComplete and CanProcess can produce.
        return Enum.IsDefined(typeof(MessageProcessingStatusEnum), status);
    }

    public bool IsSourceStatusValid(MessageProcessingStatusEnum status) {
        // The context is only read here, never created. A null context, or one not handling a
        // synchronization event, falls back to the allowed source set.
        var context = messageSynchronizationContextProvider.GetContext(createIfNecessary: false);
        return context?.IsHandlingSynchronizationEvent == true
            || allowedSourceStatuses.Contains(status);
    }

    public bool IsTargetStatusValid(MessageProcessingStatusEnum status) {
        return allowedTargetStatuses.Contains(status);
    }

    public bool IsStatusTransitionValid(MessageProcessingStatusEnum sourceStatus, MessageProcessingStatusEnum targetStatus) {
        // The checks short-circuit in order, so the context provider is consulted only for defined
        // statuses.
        return IsStatusDefined(sourceStatus)
               && IsSourceStatusValid(sourceStatus)
               && IsTargetStatusValid(targetStatus);
    }

    public bool CanComplete(MessageDto message, bool isQualityManager, bool isIncomingMailMonitoring) {
        var category = message.Entity.Category;
        var status = message.Entity.Status;

        // This only matters when the caller is a quality manager. Such a caller needs an
        // ExternalMessage category, or a receiver whose role functions include ProcessTopics. A
        // missing receiver or role counts as no permission.
        var isQualityManagerWithPermission =
            isQualityManager
            && (category == MessageCategoryEnum.ExternalMessage
                || message.Entity.Receiver?.Role?.Functions.HasFlag(RoleFunctionEnum.ProcessTopics) == true);

        // Example: a Message in Open status, target Completed, caller not a quality manager. The
        // category is completable, Open is defined and allowed, and Completed is an allowed
        // target. The last term is true because isQualityManager is false, so the result is true.
        return
            IsMessageCategoryCompleteValid(category)
            && IsStatusTransitionValid((MessageProcessingStatusEnum)status, targetStatus: MessageProcessingStatusEnum.Completed)
            && (!isQualityManager || isQualityManagerWithPermission);
    }

    public bool CanProcess(MessageDto message, bool isQualityManager, bool isIncomingMailMonitoring) {
        var category = message.Entity.Category;
        var status = message.Entity.Status;

        var isQualityManagerWithPermission =
            isQualityManager
            && (category == MessageCategoryEnum.ExternalMessage
                || message.Entity.Receiver?.Role?.Functions.HasFlag(RoleFunctionEnum.ProcessTopics) == true);

        // Same rule as CanComplete, but with the processable set and InProcess as the target. A
        // message already Completed is refused here unless a synchronization event is being
        // handled.
        return
            IsMessageCategoryProcessableValid(category)
            && IsStatusTransitionValid((MessageProcessingStatusEnum)status, targetStatus: MessageProcessingStatusEnum.InProcess)
            && (!isQualityManager || isQualityManagerWithPermission);
    }
}
