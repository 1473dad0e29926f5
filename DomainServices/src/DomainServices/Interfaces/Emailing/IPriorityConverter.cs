/*
 * Message priority conversion among the domain enum, System.Net.Mail and MimeKit. Conversions from
 * the enum are nullable in and out; conversions into it are not.
 */
using System.Net.Mail;
using MimeKit;
using Common.Enums.EntityEnums;

namespace DomainServices.Interfaces.Emailing
{
    public interface IPriorityConverter
    {
        MailPriority? ConvertToMailPriority(MessagePriorityEnum? messagePriority);
        MessagePriority? ConvertToMimeKitMessagePriority(MessagePriorityEnum? messagePriority);
        MessagePriorityEnum ConvertToMessagePriority(MessageImportance mailPriority);
        MessagePriorityEnum ConvertToMessagePriority(MailPriority mailPriority);
    }
}
