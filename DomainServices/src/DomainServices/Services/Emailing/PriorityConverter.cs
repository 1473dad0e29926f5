/*
 * Maps priority values between the application's MessagePriorityEnum and the priority types of
 * System.Net.Mail and MimeKit, in both directions. The outbound methods take a nullable enum, and
 * the inbound ones return the application enum. Every switch falls back to Normal for any value it
 * doesn't list.
 */
using DomainServices.Interfaces.Emailing;
using System.Net.Mail;
using Common.Enums.EntityEnums;

namespace DomainServices.Services.Emailing
{
    public class PriorityConverter : IPriorityConverter
    {
        /// <summary>
        /// A null input falls to the discard arm and yields Normal, so the nullable return is never
        /// actually null.
        /// </summary>
        public MailPriority? ConvertToMailPriority(MessagePriorityEnum? messagePriority)
        {
            return messagePriority switch
            {
                MessagePriorityEnum.Normal => MailPriority.Normal,
                MessagePriorityEnum.High => MailPriority.High,
                MessagePriorityEnum.Low => MailPriority.Low,
                _ => MailPriority.Normal,
            };
        }

        /// <summary>
        /// MimeKit names these levels Urgent and NonUrgent rather than High and Low, and null again
        /// gives Normal.
        /// </summary>
        public MimeKit.MessagePriority? ConvertToMimeKitMessagePriority(MessagePriorityEnum? messagePriority)
        {
            return messagePriority switch
            {
                MessagePriorityEnum.Normal => MimeKit.MessagePriority.Normal,
                MessagePriorityEnum.High => MimeKit.MessagePriority.Urgent,
                MessagePriorityEnum.Low => MimeKit.MessagePriority.NonUrgent,
                _ => MimeKit.MessagePriority.Normal,
            };
        }

        /// <summary>
        /// Reads MimeKit's MessageImportance, not MessagePriority, and undefined casted values
        /// become Normal.
        /// </summary>
        public MessagePriorityEnum ConvertToMessagePriority(MimeKit.MessageImportance mailPriority)
        {
            return mailPriority switch
            {
                MimeKit.MessageImportance.High => MessagePriorityEnum.High,
                MimeKit.MessageImportance.Low => MessagePriorityEnum.Low,
                MimeKit.MessageImportance.Normal => MessagePriorityEnum.Normal,
                _ => MessagePriorityEnum.Normal,
            };
        }

        /// <summary>
        /// Reverses ConvertToMailPriority, and undefined casted MailPriority values become Normal.
        /// </summary>
        public MessagePriorityEnum ConvertToMessagePriority(MailPriority mailPriority)
        {
            return mailPriority switch
            {
                MailPriority.High => MessagePriorityEnum.High,
                MailPriority.Low => MessagePriorityEnum.Low,
                MailPriority.Normal => MessagePriorityEnum.Normal,
                _ => MessagePriorityEnum.Normal,
            };
        }
    }
}
