/*
 * Reads a nullable reply id and writes message id headers for email.
 */
using DomainServices.Contracts.Messages;
using MimeKit;

namespace DomainServices.Interfaces.Emailing
{
    public interface IMessageIdService
    {
        Guid? GetReplyMessageId(AddExternalMessageContract msg);

        [Obsolete("use FillMessageIdHeaders instead of adding the key to the msg-body")]
        string GetTextWithAppendedMessageId(string text, Guid messageId);

        /// <summary>
        /// msg is passed by ref, so an implementation may replace the caller's MimeMessage
        /// instance.
        /// </summary>
        void FillMessageIdHeaders(MessageToSendViaEmailContract contract, ref MimeMessage msg);
    }
}
