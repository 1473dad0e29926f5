/*
 * Groups victim rows and administration logos into one BaseReportDto. Neither list has an
 * initializer, so both start null.
 */
using Dto.Reports;
using System.Collections.Generic;

namespace DomainServices.Dto.Reports;

public class VictimReportDto : BaseReportDto
{
    public List<VictimItemReportDto> Victims { get; set; }
    public List<LogoReportDto> LogoAdministration { get; set; }
}
