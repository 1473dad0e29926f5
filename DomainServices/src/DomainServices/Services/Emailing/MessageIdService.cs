/*
 * Links incoming replies to earlier outgoing messages. Outgoing mails get the Message-Id
 * "<guid@cx5>", and the text can carry a "(MessageId=guid)" marker. For incoming mail, the
 * In-Reply-To header is checked first, then the References list, then the text marker. The first
 * one that parses as a Guid wins, and null means no link.
 */
using System;
using System.Linq;
using DomainServices.Contracts.Messages;
using DomainServices.Interfaces.Emailing;
using MimeKit;

namespace DomainServices.Services.Emailing;

public class MessageIdService : IMessageIdService
{
    private const string MessageIdStartPhrase = "(MessageId=";
    private const string MessageIdEndPhrase = ")";
    private const string MessageIdIdentifier = "@cx5";

    public Guid? GetReplyMessageId(AddExternalMessageContract msg)
    {
        var replyId = msg.Metadata?.InReplyToId;
        // The slice starts after "<" and leaves out the trailing "@cx5>". For example,
        // "<guid@cx5>" has length 42, and 42 - 4 - 2 = 36 characters, which is exactly the Guid.
        if (!string.IsNullOrEmpty(replyId) && replyId.EndsWith($"{MessageIdIdentifier}>") && Guid.TryParse(replyId.AsSpan(1, replyId.Length - MessageIdIdentifier.Length - 2), out var messageId))
        {
            return messageId;
        }

        // Takes only the first reference carrying the identifier. If that one fails to parse,
        // later ones are not tried.
        var referenceId = msg.Metadata?.ReferenceIds?.FirstOrDefault(n => n.EndsWith($"{MessageIdIdentifier}>"));
        if (!string.IsNullOrEmpty(referenceId) && Guid.TryParse(referenceId.AsSpan(1, referenceId.Length - MessageIdIdentifier.Length - 2), out var secondMessageId))
        {
            return secondMessageId;
        }

        return GetMessageIdFromBody(msg.Text);
    }

    public string GetTextWithAppendedMessageId(string text, Guid messageId)
    {
        // Writes the same marker that GetMessageIdFromBody searches for, after a blank line.
        return $"{text}\n\n{MessageIdStartPhrase}{messageId})";
    }

    public void FillMessageIdHeaders(MessageToSendViaEmailContract contract, ref MimeMessage msg)
    {
        var messageId = $"<{contract.Id}{MessageIdIdentifier}>";

        // Removing any existing Message-Id first leaves exactly one, built from contract.Id.
        if (msg.Headers.Contains(HeaderId.MessageId))
            msg.Headers.Remove(HeaderId.MessageId);

        if (!string.IsNullOrEmpty(contract.ExternalReplyId))
        {
            msg.Headers.Add(new Header(HeaderId.InReplyTo, contract.ExternalReplyId));
            msg.Headers.Add(new Header(HeaderId.References, contract.ExternalReplyId));
        }

        msg.Headers.Add(new Header(HeaderId.MessageId, messageId));
    }

    private Guid? GetMessageIdFromBody(string body)
    {
        if (!body.Contains(MessageIdStartPhrase))
            return null;
            
        // Only the first marker is read, and the id ends at the first ")" after it.
        var idStart = body.IndexOf(MessageIdStartPhrase, StringComparison.Ordinal) + MessageIdStartPhrase.Length;
        var idEnd = body.IndexOf(MessageIdEndPhrase, idStart, StringComparison.Ordinal);

        if (idEnd >= 0 && idEnd > idStart && Guid.TryParse(body.AsSpan(idStart, idEnd - idStart), out var messageId))
        {
            return messageId;
        }

        return null; 
    }
}
