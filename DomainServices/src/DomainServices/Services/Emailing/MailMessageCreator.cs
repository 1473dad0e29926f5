/*
 * Builds an outgoing MimeMessage from a message contract, with sender, receiver, subject, a text
 * body with footer, attachments, Message-Id and reply headers, and priority. The subject and body
 * depend on each other. When the contract has no subject, the message type text becomes the
 * subject. Otherwise the type text opens the body. The footer comes from a site setting plus a
 * formatted sender line.
 */
using DomainServices.Contracts.Messages;
using DomainServices.Interfaces.Emailing;
using MimeKit;
using System.Text;
using Common.Extensions;
using DomainServices.Interfaces.Messages.Internal.MessageReceivers;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Settings.Core.Interfaces;
using DomainServices.Settings.Sites;
using DomainServices.Settings.Sites.Types;

namespace DomainServices.Services.Emailing;

internal class MailMessageCreator : IMailMessageCreator
{
    private readonly IPriorityConverter priorityConverter;
    private readonly IMessageIdService messageIdService;
    private readonly ISiteSettingsProvider siteSettingsProvider;
    private readonly IRoleReceiverNameFormatter roleReceiverNameFormatter;
    private readonly IMessageTypeTextFormatterService messageTypeTextFormatterService;

    public MailMessageCreator(
        IPriorityConverter priorityConverter, 
        IMessageIdService messageIdService, 
        ISiteSettingsProvider siteSettingsProvider, 
        IRoleReceiverNameFormatter roleReceiverNameFormatter, 
        IMessageTypeTextFormatterService messageTypeTextFormatterService)
    {
        this.priorityConverter = priorityConverter;
        this.messageIdService = messageIdService;
        this.siteSettingsProvider = siteSettingsProvider;
        this.roleReceiverNameFormatter = roleReceiverNameFormatter;
        this.messageTypeTextFormatterService = messageTypeTextFormatterService;
    }

    /// <summary>
    /// MailboxAddress.Parse throws if receiverAddress is not a valid address.
    /// </summary>
    public async Task<MimeMessage> Create(string senderAddress, string senderIdentification, string receiverAddress, MessageToSendViaEmailContract message)
    {
        var mailMessage = new MimeMessage
        {
            From = { new MailboxAddress(senderIdentification, senderAddress) },
            To = { MailboxAddress.Parse(receiverAddress) },
        };

        var (subject, isDefaultSubject) = GetSubject(message);
        // Falls back to LocalNumber when GlobalNumber is null or blank. For example, abbreviation
        // "IT", an empty GlobalNumber, LocalNumber "17" and no subject give "CX - IT -
        // Meldungs-Nr.: 17 - " followed by the type text.
        var messageNumber = message.GlobalNumber.IsNullOrWhiteSpace() ? message.LocalNumber : message.GlobalNumber;
        mailMessage.Subject = $"CX - {message.SenderDepartmentAbbreviation} - Meldungs-Nr.: {messageNumber} - {subject}";
        // The type is added to the body only when the subject came from the contract, so the type
        // text never appears twice.
        mailMessage.Body = await GetBody(message, !isDefaultSubject);

        // Runs after the body is set. It replaces any Message-Id and adds reply headers, so
        // replies can be matched back through MessageIdService.
        messageIdService.FillMessageIdHeaders(message, ref mailMessage);

        var mimePriority = priorityConverter.ConvertToMimeKitMessagePriority(message.Priority);
        // If the converter returns no value, MimeKit's default priority stays in place.
        if (mimePriority.HasValue)
        {
            mailMessage.Priority = mimePriority.Value;
        }

        return mailMessage;
    }

    private async Task<MimeEntity> GetBody(MessageToSendViaEmailContract message, bool withType)
    {
        var builder = new BodyBuilder
        {
            TextBody = await BuildBodyWithFooter(message, withType)
        };

        // Each attachment is added by name with its raw bytes. BodyBuilder picks the content type.
        foreach(var attachment in message.Attachments)
        {
            builder.Attachments.Add(attachment.Name, attachment.Data);
        }
        return builder.ToMessageBody();
    }

    /// <summary>
    /// A blank or whitespace subject counts as missing. The flag returned tells the caller that the
    /// type text was used as the subject.
    /// </summary>
    private (string Subject, bool IsDefaultSubject) GetSubject(MessageToSendViaEmailContract message)
    {
        if (!string.IsNullOrWhiteSpace(message.Subject))
            return (message.Subject, false);

        var type = messageTypeTextFormatterService.GetText(message.Category, message.MessageTypeName, message.JobTypeName);
        return (type, true);
    }

    private async Task<string> BuildBodyWithFooter(MessageToSendViaEmailContract message, bool withType)
    {
        var sb = new StringBuilder();
        if (withType)
        {
            var type = messageTypeTextFormatterService.GetText(message.Category, message.MessageTypeName, message.JobTypeName);
            sb.Append(type);
            // Yields a body that starts like "Type:", then the message text, an empty line and the
            // footer.
            sb.AppendLine(":");
        }
        sb.AppendLine(message.Text);
        sb.AppendLine();
        sb.AppendLine(await GetFooter(message));

        return sb.ToString();
    }

   private async Task<string> GetFooter(MessageToSendViaEmailContract message)
   {
        var footerSetting = await siteSettingsProvider.GetValueAsync<EmailFooterSetting>(s => s.EmailFooterDatabaseSetting);

        var sender = await GetSender(message);
        // Null or empty entries are skipped, so a missing organization or sender adds no blank
        // line. The footer lines are joined with "\n", while the body uses AppendLine.
        var footerLinesOfText = (new[] { footerSetting.Text, footerSetting.Organization, sender })
           .Where(x => !string.IsNullOrEmpty(x));

        return string.Join("\n", footerLinesOfText);
   }

    private async Task<string> GetSender(MessageToSendViaEmailContract message)
    {
        // Returns empty only when both role name and department abbreviation are empty, and the
        // footer filter then drops that empty line.
        if (string.IsNullOrEmpty(message.SenderRoleName) && string.IsNullOrEmpty(message.SenderDepartmentAbbreviation))
        {
            return string.Empty;
        }
        return await roleReceiverNameFormatter.Format(message.SenderRoleName, message.SenderDepartmentAbbreviation);
   }
}
