/*
 * Holds the rows of the storybook report. Items has no initializer, so it is null until set.
 */
using System.Collections.Generic;

namespace DomainServices.Dto.Reports;

public class StorybookReportDto
{
    public List<StorybookReportItemDto> Items { get; set; }
}
