/*
 * Defines the overview report: a BaseReportDto holding message items and administration logos.
 * Each item carries display strings for date, time, sender, recipient, type, priority, status and
 * text. Items nest through RelatedItems, which starts as an empty list, as Attachments does.
 */
using Dto.Reports;
using System.Collections.Generic;

namespace DomainServices.Dto.Reports;

public class OverviewReportDto : BaseReportDto
{
    public List<OverviewReportItemDto> Messages { get; set; }
    public List<LogoReportDto> LogoAdministration { get; set; }
}

public class OverviewReportItemDto
{
    public ICollection<string> Attachments { get; set; } = new List<string>();
    public string Id { get; set; }
    public string DateAsString { get; set; }
    public string TimeAsString { get; set; }
    public string DateTimeAsString { get; set; }
    public string From { get; set; }
    public string To { get; set; }
    /// <summary>
    /// Holds items of this same type, so related messages can nest to any depth.
    /// </summary>
    public List<OverviewReportItemDto> RelatedItems { get; set; } = new List<OverviewReportItemDto>();
    public string MessageTypeName { get; set; }
    public string PriorityString { get; set; }
    public string StatusString { get; set; }
    public string StatusChangeDateString { get; set; }
    public string OriginalText { get; set; }
}
