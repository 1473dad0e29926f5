/*
 * Decides how a message whose receiver is free text is delivered. Text that EmailHelper.IsEmail
 * accepts goes by Email when the message body is not blank. Anything else keeps the requested way
 * if the inherited availableTransportWays lists it, and falls back to Radio otherwise.
 */
using Common.Enums.EntityEnums;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Receivers;
using DomainServices.Interfaces.Messages.Internal.MessageTransportWays;

namespace DomainServices.Services.Messages.Internal.MessageTransportWays
{
    internal class TextReceiverTransportWayLogic : BaseTransportWayLogic, IReceiverTransportWayLogic
    {
        public bool DoesMatch(MessageReceiverDto messageReceiverDto)
        {
            if (messageReceiverDto == null)
            {
                throw new ArgumentNullException(nameof(messageReceiverDto));
            }

            return messageReceiverDto is TextMessageReceiverDto;
        }

        public async Task<MessageTransportWayResultDto> CalculateTransportWay(MessageDto message, MessageCategoryEnum msgCategory)
        {
            var textReceiver = message.Receiver as TextMessageReceiverDto;

            if (textReceiver == null)
            {
                throw new ArgumentException("Invalid message receiver type provided: " + message.Receiver.GetType().Name);
            }

            // Automatic system messages always get Radio, even when the text is an
            // e-mail address.
            if (msgCategory == MessageCategoryEnum.SystemNote)
            {
                return MessageTransportWayResultConfiguration.Get(MessageTransportWayEnum.Radio);
            }

            // A blank message body rules out Email, so an address receiver with empty Text drops
            // through to the requested-way rule below.
            if (global::Common.EmailHelper.IsEmail(textReceiver.Text) && !string.IsNullOrWhiteSpace(message.Text))
            {
                var result = MessageTransportWayResultConfiguration.Get(MessageTransportWayEnum.Email);

                // A message that is not to be sent gets IsSentAsynchronously cleared on the
                // returned result; a message that should be sent keeps the value from the
                // configuration.
                if (!message.ShouldBeSent) result.IsSentAsynchronously = false;

                return result;
            }

            return availableTransportWays.Contains(message.TransportWay) ? MessageTransportWayResultConfiguration.Get(message.TransportWay) : MessageTransportWayResultConfiguration.Get(MessageTransportWayEnum.Radio);
        }
    }
}
