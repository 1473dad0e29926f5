/*
 * Holds one storybook report row as display strings: ids, receivers, priority, text and original
 * text, sender and recipient, type, status, and training simulator time, type and start date. It
 * also carries an optional sender id.
 */
using System;

namespace DomainServices.Dto.Reports;

public class StorybookReportItemDto
{
    public string MainId { get; set; }
    public string ReceiversString { get; set; }
    public string PriorityString { get; set; }
    public string MessageForTrainingSimulatorTimeAsString { get; set; }
    public string Text { get; set; }
    public string From { get; set; }
    public string To { get; set; }
    public string OriginalText { get; set; }

    public string MessageTypeName { get; set; }

    public string MessageForTrainingSimulatorTypeString { get; set; }
    public string MessageForTrainingSimulatorStartDateAsString { get; set; }
    public string StatusString { get; set; }
    public string StatusChangeDateString { get; set; }
    public Guid? SenderId { get; set; }
}
