/*
 * Decides whether a message may be forwarded, from its category, its status and the caller's role
 * flags. Both public overloads read category and status from an entity or from a DTO's Entity and
 * pass them to one private check. That check rejects categories and statuses outside the two
 * forwardable lists, then applies a role rule. External messages must also pass the incoming mail
 * monitoring flag.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites.Messages;
using DomainServices.Dto.Messages.Querying;
using DomainServices.Interfaces.Messages.Internal;
using System.Collections.Generic;

namespace DomainServices.Services.Messages.Internal;

internal class MessageForwardingValidationSubservice : IMessageForwardingValidationSubservice
{
    /// <summary>
    /// Category whitelist checked first; any category not listed returns false before the role
    /// flags are looked at.
    /// </summary>
    public static readonly ICollection<MessageCategoryEnum> ForwardableMessageCategories = new[]
    {
        MessageCategoryEnum.Message,
        MessageCategoryEnum.Note,
        MessageCategoryEnum.ExternalMessage, // email
        MessageCategoryEnum.InformationNote,
        MessageCategoryEnum.CrmTask,
    };

    /// <summary>
    /// Status whitelist checked second, so a forwardable category with any other status still
    /// returns false.
    /// </summary>
    public static readonly ICollection<MessageStatusEnum> ForwardableMessageStatuses = new[]
    {
        MessageStatusEnum.Completed,
        MessageStatusEnum.InProcess,
        MessageStatusEnum.Open,
        MessageStatusEnum.Forwarded
    };

    public bool CanForwardMessage(Message message, bool isQualityManager, bool isAssistant, bool isRadio, bool isQualityManagerOnline, bool isIncomingMailMonitoring)
    {
        return CanForwardMessage(message.Category, message.Status, isQualityManager, isAssistant, isRadio, isQualityManagerOnline, isIncomingMailMonitoring);
    }

    public bool CanForwardMessage(MessageDto message, bool isQualityManager, bool isAssistant, bool isRadio, bool isQualityManagerOnline, bool isIncomingMailMonitoring)
    {
        return CanForwardMessage(message.Entity.Category, message.Entity.Status, isQualityManager, isAssistant, isRadio, isQualityManagerOnline, isIncomingMailMonitoring);
    }

    private bool CanForwardMessage(MessageCategoryEnum messageCategory, MessageStatusEnum messageStatus, bool isQualityManager, bool isAssistant, bool isRadio, bool isQualityManagerOnline, bool isIncomingMailMonitoring)
    {
        if (!ForwardableMessageCategories.Contains(messageCategory))
        {
            return false;
        }

        if (!ForwardableMessageStatuses.Contains(messageStatus))
        {
            return false;
        }

        // Because && binds tighter than ||, this reads isQualityManager || isAssistant || (isRadio
        // && !isQualityManagerOnline); a radio-only user while a quality manager is online gets
        // false, the same user with none online gets true.
        var roleRequirementSatisfied = isQualityManager || isAssistant || isRadio && !isQualityManagerOnline;

        // forwarding an email requires both one of "the roles" and the user to have the mail monitoring privilege
        if (messageCategory == MessageCategoryEnum.ExternalMessage)
        {
            // Example: an assistant without mail monitoring gets false for an ExternalMessage but
            // true for a Note.
            return isIncomingMailMonitoring && roleRequirementSatisfied;
        }

        return roleRequirementSatisfied;
    }
}
