/*
 * Decides whether a message's view status may change and which viewed-by flags to add, for any
 * message category, since this strategy reports itself as the default and names no category. Both
 * methods branch the same way. A call caused by a received email counts as the receiver viewing
 * the message. A caller whose role differs from a set receiver role counts only as quality
 * manager, assistant or radio. Any other caller counts as the receiver.
 */
using Common.Enums.EntityEnums;
using DomainServices.Interfaces.Messages.Internal.MessageViewing;
using System;

namespace DomainServices.Services.Messages.Internal.MessageViewing.Strategies
{
    internal class DefaultMessageViewStatusChangingStrategy : IMessageViewStatusChangingStrategy
    {
        public bool IsDefault => true;

        public MessageCategoryEnum? MessageCategory => null;

        public bool CanChange(
            bool isExecutedAsResultOfReceivingEmail,
            bool isQualityManager,
            bool isAssistant,
            bool isRadio,
            Guid? roleId,
            Guid? messageReceiverRoleId)
        {
            if (isExecutedAsResultOfReceivingEmail)
            {
                return true;
            }
            else
            {
                // A null roleId still differs from a set receiver role, so such a caller goes down
                // the restricted branch. Example: receiver role A, caller role B with no special
                // flags gives false.
                if (messageReceiverRoleId != null && messageReceiverRoleId != roleId)
                {
                    return isQualityManager || isAssistant || isRadio;
                }
                else
                {
                    return true;
                }
            }
        }

        public MessageViewStatusEnum GetViewStatus(
            bool isExecutedAsResultOfReceivingEmail,
            bool isQualityManager,
            bool isAssistant,
            bool isRadio,
            Guid? roleId,
            Guid? messageReceiverRoleId,
            MessageViewStatusEnum currentMessageViewStatus)
        {
            // Flags are only ORed onto the current status and never cleared, so calling again with
            // the same inputs returns the same value.
            var resultMessageViewStatus = currentMessageViewStatus;

            if (isExecutedAsResultOfReceivingEmail)
            {
                resultMessageViewStatus |= MessageViewStatusEnum.ViewedByReceiver;
            }
            else
            {
                // This mirrors the check in CanChange. A caller holding several special roles gets
                // every matching flag, and a caller holding none leaves the status unchanged.
                if (messageReceiverRoleId != null && messageReceiverRoleId != roleId)
                {
                    if (isQualityManager)
                    {
                        resultMessageViewStatus |= MessageViewStatusEnum.ViewedByQualityManager;
                    }

                    if (isAssistant)
                    {
                        resultMessageViewStatus |= MessageViewStatusEnum.ViewedByAssistant;
                    }

                    if (isRadio)
                    {
                        resultMessageViewStatus |= MessageViewStatusEnum.ViewedByRadio;
                    }
                }
                else
                {
                    resultMessageViewStatus |= MessageViewStatusEnum.ViewedByReceiver;
                }
            }

            return resultMessageViewStatus;
        }
    }
}
