/*
 * Contract returning a bool for whether a message may be forwarded, given role,
 * quality-manager-online and incoming-mail-monitoring flags.
 */
using DomainModel.Entitites.Messages;
using DomainServices.Dto.Messages.Querying;

namespace DomainServices.Interfaces.Messages.Internal
{
    public interface IMessageForwardingValidationSubservice
    {
        bool CanForwardMessage(Message message, bool isQualityManager, bool isAssistant, bool isRadio, bool isQualityManagerOnline, bool isIncomingMailMonitoring);

        /// <summary>
        /// Takes the same flags as the overload above, but for a MessageDto instead of a Message
        /// entity.
        /// </summary>
        bool CanForwardMessage(MessageDto message, bool isQualityManager, bool isAssistant, bool isRadio, bool isQualityManagerOnline, bool isIncomingMailMonitoring);
    }
}
