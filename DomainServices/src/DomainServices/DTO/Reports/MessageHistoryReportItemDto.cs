/*
 * Holds one row of the message history report: ids, number, receivers, priority, time, text and
 * original text, sender and recipients, type, status and sender id, mostly as display strings.
 * Attachments starts empty.
 */
using System;
using System.Collections.Generic;


namespace DomainServices.Dto.Reports;

public class MessageHistoryReportItemDto
{
    public ICollection<string> Attachments { get; set; } = new List<string>();
    public string MainId { get; set; }
    public string MsgNumber { get; set; }
    public string ReceiversString { get; set; }
    public string PriorityString { get; set; }
    public string TimeAsString { get; set; }
    public string Text { get; set; }
    public string From { get; set; }
    public string To { get; set; }
    public string ToCc { get; set; }
    public string OriginalText { get; set; }

    public string MessageTypeName { get; set; }

    public string DateAsString { get; set; }
    public string DateTimeAsString { get; set; }
    public string StatusString { get; set; }
    /// <summary>
    /// Non-nullable here, unlike SenderId in MessageEntityReportDto, so a row without a sender
    /// reads as Guid.Empty.
    /// </summary>
    public Guid SenderId { get; set; }
}
