/*
 * Holds organogram area rows in four lists: header, staging, sector, and combined sector and
 * staging. The constructor creates all four lists empty, so rows can be added without null checks.
 */
using Dto.Reports;
using System.Collections.Generic;

namespace DomainServices.Dto.Reports;

public class OrganogramReportDto : BaseReportDto
{
    public List<OrganogramAreaReportDto> Header { get; set; }
    public List<OrganogramAreaReportDto> Staging { get; set; }
    public List<OrganogramAreaReportDto> Sector { get; set; }
    public List<OrganogramAreaReportDto> SectorAndStaging { get; set; }

    public OrganogramReportDto()
    {
        Header = new List<OrganogramAreaReportDto>();
        Staging = new List<OrganogramAreaReportDto>();
        Sector = new List<OrganogramAreaReportDto>();
        SectorAndStaging = new List<OrganogramAreaReportDto>();
    }
}
