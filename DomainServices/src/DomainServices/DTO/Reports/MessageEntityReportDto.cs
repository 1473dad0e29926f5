/*
 * Holds one message as a report renders it. Receivers, priority, type, text, sender, times and
 * status lines are ready-made strings, while transport way, direction and accuracy stay numeric.
 * Attachments starts as an empty list, so entries can be added without a null check.
 */
using System;
using System.Collections.Generic;

namespace DomainServices.Dto.Reports;

public class MessageEntityReportDto
{
    public ICollection<string> Attachments { get; set; } = new List<string>();
    /// <summary>
    /// The numeric value, kept next to TransportWayTranslated, which holds its display text.
    /// </summary>
    public int TransportWay { get; set; }
    public string TransportWayTranslated { get; set; }
    /// <summary>
    /// Nullable, so a message may have no direction.
    /// </summary>
    public int? Direction { get; set; }
    public int Accuracy { get; set; }
    public string MsgNumber { get; set; }
    public string ReceiversString { get; set; }
    public string ReceiversCcString { get; set; }
    public string PriorityString { get; set; }
    public string TimeAsString { get; set; }
    public string Text { get; set; }
    public string From { get; set; }
    public string OldMessageText { get; set; }
    public string MessageTypeName { get; set; }

    public string DateTimeAsString { get; set; }
    public string DateAsString { get; set; }
    public string FromUserRole { get; set; }
    public Guid? SenderId { get; set; }

    /// <summary>
    /// The six status strings form date and date-time pairs for the incoming, viewed and complete
    /// states.
    /// </summary>
    public string IncomingDateWithInitials { get; set; }
    public string ViewedStatusWithInitials { get; set; }
    public string CompleteStatusWithInitials { get; set; }
    public string IncomingDateTimeWithInitials { get; set; }
    public string ViewedStatusDateTimeWithInitials { get; set; }
    public string CompleteStatusDateTimeWithInitials { get; set; }
    public string MissionNr { get; set; }
}
