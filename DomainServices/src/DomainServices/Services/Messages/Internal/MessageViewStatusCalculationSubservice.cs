/*
 * Tells whether a message is unviewed or viewed for the current user, both as query predicates
 * over Message and as an in-memory check on one message's fields. A ViewedByReceiver flag counts
 * for everyone, while the quality-manager, assistant and radio flags count only when the caller
 * holds that capacity. A note whose author role and department station equal the caller's counts
 * as viewed. The author is the sender when the sender has a role, and otherwise the creator.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites.Messages;
using DomainModel.Helpers;
using DomainServices.Interfaces.Messages.Internal;
using System.Linq.Expressions;

namespace DomainServices.Services.Messages.Internal;

internal class MessageViewStatusCalculationSubservice : IMessageViewStatusCalculationSubservice
{
    public Expression<Func<Message, bool>> CreatePredicateForNotViewedNoteMessage(Guid roleId,
        Guid? departmentId, bool isRadio)
    {
        // Starting from a constant true lets every condition, including the optional ones, be
        // chained the same way with And.
        var predicate = (Expression<Func<Message, bool>>)(message => true);

        // Keeps only notes written by someone else. If the sender has a role, the sender's role
        // and station are compared; otherwise the creator's role and station are used.
        predicate = predicate.And(message =>
            (message.Sender.RoleId.HasValue ? message.Sender.RoleId : message.CreatorRoleId) != roleId
            || (message.Sender.RoleId.HasValue
                ? message.Sender.DepartmentStationId
                : message.CreatorDepartmentStationId) !=
            departmentId);

        predicate = predicate.And(message => !message.ViewStatus.HasFlag(MessageViewStatusEnum.ViewedByReceiver));

        if (isRadio)
        {
            predicate = predicate.And(message => !message.ViewStatus.HasFlag(MessageViewStatusEnum.ViewedByRadio));
        }

        return predicate;
    }

    public Expression<Func<Message, bool>> CreatePredicateForNotViewedIncomingMessage(bool isQualityManager,
        bool isAssistant, bool isRadio)
    {
        var predicate = (Expression<Func<Message, bool>>)(message => true);
        // Each capacity the caller holds adds one more flag that must be unset, so every extra
        // capacity only narrows the filter.
        predicate = predicate.And(message => !message.ViewStatus.HasFlag(MessageViewStatusEnum.ViewedByReceiver));

        if (isQualityManager)
        {
            predicate = predicate.And(message =>
                !message.ViewStatus.HasFlag(MessageViewStatusEnum.ViewedByQualityManager));
        }

        if (isAssistant)
        {
            predicate = predicate.And(message =>
                !message.ViewStatus.HasFlag(MessageViewStatusEnum.ViewedByAssistant));
        }

        if (isRadio)
        {
            predicate = predicate.And(message =>
                !message.ViewStatus.HasFlag(MessageViewStatusEnum.ViewedByRadio));
        }

        return predicate;
    }

    public bool IsViewedByRole(MessageCategoryEnum messageCategory, MessageViewStatusEnum viewStatus,
        Guid currentRoleId, Guid? currentDepartmentStationId, bool isQualityManager, bool isAssistant,
        bool isRadio, Guid? creatorRoleId, Guid? creatorDepartmentStationId, Guid? receiverRoleId,
        Guid? receiverDepartmentStationId, Guid? senderRoleId, Guid? senderDepartmentStationId)
    {
        // One matching flag is enough. For example, ViewedByAssistant counts for an assistant but
        // not for a quality manager who lacks that capacity.
        var isViewed = viewStatus.HasFlag(MessageViewStatusEnum.ViewedByReceiver) ||
                       (viewStatus.HasFlag(MessageViewStatusEnum.ViewedByQualityManager) &&
                        isQualityManager) ||
                       (viewStatus.HasFlag(MessageViewStatusEnum.ViewedByAssistant) && isAssistant) ||
                       (viewStatus.HasFlag(MessageViewStatusEnum.ViewedByRadio) && isRadio);

        if (isViewed)
        {
            return true;
        }

        // Only notes fall back to the authorship check, using the same sender-or-creator choice as
        // the note predicate. Other categories with no matching flag are unviewed.
        var isNote = messageCategory == MessageCategoryEnum.Note;
        if (isNote)
        {
            return (senderRoleId ?? creatorRoleId) == currentRoleId &&
                   (senderRoleId != null ? senderDepartmentStationId : creatorDepartmentStationId) ==
                   currentDepartmentStationId;
        }

        return false;
    }
}
