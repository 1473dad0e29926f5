/*
 * Declares a strategy for message view statuses. Each implementation is either tied to a message
 * category or marked as the default, decides whether a change applies to the given flags and role
 * ids, and computes the new status from the current one.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Interfaces.Messages.Internal.MessageViewing;

internal interface IMessageViewStatusChangingStrategy
{
    bool IsDefault { get; }
    MessageCategoryEnum? MessageCategory { get; }

    public bool CanChange(
        bool isExecutedAsResultOfReceivingEmail,
        bool isQualityManager,
        bool isAssistant,
        bool isRadio,
        Guid? roleId,
        Guid? messageReceiverRoleId);

    public MessageViewStatusEnum GetViewStatus(
        bool isExecutedAsResultOfReceivingEmail,
        bool isQualityManager,
        bool isAssistant,
        bool isRadio,
        Guid? roleId,
        Guid? messageReceiverRoleId,
        MessageViewStatusEnum currentMessageViewStatus);
}
