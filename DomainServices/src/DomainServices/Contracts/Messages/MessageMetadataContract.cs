/*
 * Extracts the email threading identifiers Message-Id, References and In-Reply-To into one
 * contract, either from a MimeKit message or from an Exchange mail model; both paths end in
 * Create.
 */
using MiviZo.Services.Mail.Exchange.Models;
using MimeKit;

namespace DomainServices.Contracts.Messages;

public class MessageMetadataContract
{
    public string MessageId { get; set; }

    /// <summary>
    /// Contains MessageId of previous messages in the thread
    /// </summary>
    public List<string> ReferenceIds { get; set; }
    
    /// <summary>
    /// Contains MessageId of only preceding message to this message
    /// </summary>
    public string InReplyToId { get; set; }

    public static MessageMetadataContract Create(string messageId, List<string> referenceIds, string inReplyToId)
    {
        return new MessageMetadataContract()
        {
            MessageId = messageId,
            ReferenceIds = referenceIds,
            InReplyToId = inReplyToId
        };
    }

    public static MessageMetadataContract FromExternalMessage(MimeMessage message)
    {
        // Each header missing from the MimeMessage gives null. References is split on single
        // spaces, so two spaces in a row produce an empty entry.
        return Create(
            message.Headers.Contains(HeaderId.MessageId) ? message.Headers[HeaderId.MessageId] : null,
            message.Headers.Contains(HeaderId.References) ? message.Headers[HeaderId.References].Split(' ').ToList() : null,
            message.Headers.Contains(HeaderId.InReplyTo) ? message.Headers[HeaderId.InReplyTo] : null
        );
    }

    public static MessageMetadataContract FromExternalMessage(EwsMail message)
    {
        // Exchange headers are matched by exact, case-sensitive name, and missing ones fall back:
        // Message-Id to the mail's Id, References to a one-item list holding ConversationId, and
        // In-Reply-To to ConversationId. So a mail without these headers still gets values taken
        // from Id and ConversationId.
        return Create(
            message.Headers.FirstOrDefault(n => n.Name == "Message-Id")?.Value ?? message.Id,
            message.Headers.FirstOrDefault(n => n.Name == "References")?.Value?.Split(' ').ToList() ?? [message.ConversationId],
            message.Headers.FirstOrDefault(n => n.Name == "In-Reply-To")?.Value ?? message.ConversationId
        );
    }
}
