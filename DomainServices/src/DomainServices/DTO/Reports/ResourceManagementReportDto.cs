/*
 * Splits resource management rows into available, mission, staging and finished lists and adds
 * administration logos.
 */
using Dto.Reports;
using System.Collections.Generic;

namespace DomainServices.Dto.Reports;

public class ResourceManagementReportDto : BaseReportDto
{
    public List<LogoReportDto> LogoAdministration { get; set; }

    public List<ResourceManagementItemReportDto> Available { get; set; }
    public List<ResourceManagementItemReportDto> Mission { get; set; }
    public List<ResourceManagementItemReportDto> Staging { get; set; }
    public List<ResourceManagementItemReportDto> Finished { get; set; }
    /// <summary>
    /// Creates the four row lists empty so rows can be added at once. LogoAdministration is not
    /// initialized here and stays null until set.
    /// </summary>
    public ResourceManagementReportDto()
    {
        Available = new List<ResourceManagementItemReportDto>();
        Mission = new List<ResourceManagementItemReportDto>();
        Staging = new List<ResourceManagementItemReportDto>();
        Finished = new List<ResourceManagementItemReportDto>();
    }
}
