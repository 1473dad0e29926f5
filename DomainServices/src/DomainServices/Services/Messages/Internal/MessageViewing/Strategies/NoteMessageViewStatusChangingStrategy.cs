/*
 * Decides, for Note-category messages, whether a viewer may change the view status and which view
 * bits to add. It is not the default strategy and is chosen by its MessageCategory. The
 * quality-manager and assistant flags play no part here.
 */
using Common.Enums.EntityEnums;
using DomainServices.Interfaces.Messages.Internal.MessageViewing;

namespace DomainServices.Services.Messages.Internal.MessageViewing.Strategies;

internal class NoteMessageViewStatusChangingStrategy : IMessageViewStatusChangingStrategy
{
    public bool IsDefault { get; } = false;

    public MessageCategoryEnum? MessageCategory { get; } = MessageCategoryEnum.Note;

    /// <summary>
    /// Email handling is always allowed. If a receiver role is set and differs from the viewer's
    /// role, only radio may change the status. Otherwise it is allowed, including when no receiver
    /// is set.
    /// </summary>
    public bool CanChange(bool isExecutedAsResultOfReceivingEmail, bool isQualityManager, bool isAssistant, bool isRadio, Guid? roleId, Guid? messageReceiverRoleId)
    {
        if (isExecutedAsResultOfReceivingEmail)
            return true;

        if (messageReceiverRoleId != null && messageReceiverRoleId != roleId)
            return isRadio;

        return true;
    }

    /// <summary>
    /// Only ORs bits in and never clears any. Example: current ViewedByRadio, viewer is the
    /// receiver, result is ViewedByRadio plus ViewedByReceiver. A non-radio viewer who is not the
    /// receiver leaves the status unchanged.
    /// </summary>
    public MessageViewStatusEnum GetViewStatus(bool isExecutedAsResultOfReceivingEmail, bool isQualityManager, bool isAssistant, bool isRadio, Guid? roleId,
        Guid? messageReceiverRoleId, MessageViewStatusEnum currentMessageViewStatus)
    {
        var newStatus = currentMessageViewStatus;

        if (isExecutedAsResultOfReceivingEmail)
        {
            newStatus |= MessageViewStatusEnum.ViewedByReceiver;
        }
        else if (messageReceiverRoleId != null && messageReceiverRoleId != roleId)
        {
            if (isRadio)
                newStatus |= MessageViewStatusEnum.ViewedByRadio;
        }
        else
        {
            newStatus |= MessageViewStatusEnum.ViewedByReceiver;
        }

        return newStatus;
    }
}
