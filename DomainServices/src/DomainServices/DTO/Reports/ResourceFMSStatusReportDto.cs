/*
 * Defines the resource FMS status report: a BaseReportDto holding item rows and administration
 * logos. Each row holds a resource name, personnel and SCBA counts, a nominal flag, and for each
 * of five statuses a value string plus a separate date-time string.
 */
using Dto.Reports;
using System.Collections.Generic;

namespace DomainServices.Dto.Reports;

public class ResourceFMSStatusReportDto : BaseReportDto
{
    public List<ResourceFMSStatusReportItemDto> Items { get; set; }
    public List<LogoReportDto> LogoAdministration { get; set; }
}

public class ResourceFMSStatusReportItemDto
{
    public string Name { get; set; }
    public int ResourceLeader { get; set; }
    public int GroupLeader { get; set; }
    public int Staff { get; set; }
    public int SCBA { get; set; }
    public bool isNominal { get; set; }

    /// <summary>
    /// These five strings pair with the five ...DateTime strings below, one pair per status, in the
    /// same order.
    /// </summary>
    public string FMSStatusAlarmed { get; set; }
    public string FMSStatusMarch { get; set; }
    public string FMSStatusArrived { get; set; }
    public string FMSStatusFinished { get; set; }
    public string FMSStatusStation { get; set; }
    public string FMSStatusAlarmedDateTime { get; set; }
    public string FMSStatusMarchDateTime { get; set; }
    public string FMSStatusArrivedDateTime { get; set; }
    public string FMSStatusFinishedDateTime { get; set; }
    public string FMSStatusStationDateTime { get; set; }
}
