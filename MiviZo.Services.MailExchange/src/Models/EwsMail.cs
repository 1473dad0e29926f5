/*
 * Plain data holders for one mail message as the Exchange service returns it, together with its
 * attachments and headers. They carry values only and contain no logic.
 */
using Microsoft.Graph.Models;

namespace MiviZo.Services.Mail.Exchange.Models;

public class EwsMail
{
    public string? Id { get; set; }
    public string? Subject { get; set; }
    public string? Body { get; set; }
    public string? Sender { get; set; }
    public string? Recipients { get; set; }
    public DateTimeOffset? ReceivedDate { get; set; }
    public bool? IsRead { get; set; }
    public bool IsDeleted { get; set; }
    public Importance? Priority { get; set; }
    public string? ConversationId { get; set; }
    public string? BodyPreview { get; set; }
    /// <summary>
    /// Attachments and Headers start as empty lists, so a mail built without them reads as having
    /// none instead of failing on null.
    /// </summary>
    public List<EwsMailAttachment> Attachments { get; set; } = new();
    public List<EwsMailHeader> Headers { get; set; } = new();
}

public class EwsMailHeader
{
    public string Name { get; set; }
    public string Value { get; set; }
}

public class EwsMailAttachment
{
    public required string FileName { get; set; }
    public required string ContentType { get; set; }
    public required byte[] Data { get; set; }
}
