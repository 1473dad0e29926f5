/*
 * Holds one organogram area row for the organogram report: identity, names, type as an int, symbol
 * bytes, personnel counts, radio and contact details, display order and colors. It also carries
 * flags for hidden, staging, next staging, planned and nominal areas.
 */
using System;

namespace DomainServices.Dto.Reports;

public class OrganogramAreaReportDto
{
    public Guid Id { get; set; }
    public string Abbreviation { get; set; }
    public string Name { get; set; }
    public string LeadingResourceName { get; set; }
    /// <summary>
    /// Stored as an int, not as the area type enum used by the tree DTO.
    /// </summary>
    public int OrganogramType { get; set; }
    public byte[] Symbol { get; set; }
    public int ActualResourceLeader { get; set; }
    public int ActualGroupLeader { get; set; }
    public int ActualStaff { get; set; }
    public int ActualSCBACount { get; set; }
    /// <summary>
    /// A stored value, unlike the computed sum in OrganogramAreaResourceReportDto, so it is not
    /// recalculated when the three personnel counts change.
    /// </summary>
    public int ResourcesSum { get; set; }
    public string CombineRadioCall { get; set; }
    public string RadioCallName { get; set; }
    public string RadioChannelName { get; set; }
    public string PhoneNumber { get; set; }
    public string Fax { get; set; }
    public string SubsectorsChannels { get; set; }
    public string EmailAddress { get; set; }
    public string Description { get; set; }
    public int Order { get; set; }
    public string BackgroundColor { get; set; }
    public string ForegroundColor { get; set; }
    public bool Hidden { get; set; }
    public bool IsStaging { get; set; }
    public bool IsStagingNext { get; set; }
    public bool IsPlanned { get; set; }
    public bool IsNominal { get; set; }
}
