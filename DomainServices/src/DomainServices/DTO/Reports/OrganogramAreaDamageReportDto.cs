/*
 * Pairs a symbol, stored as raw bytes, with its count for a report.
 */
namespace DomainServices.Dto.Reports;

public class OrganogramAreaDamageReportDto
{
    public byte[] Symbol { get; set; }
    public int Count { get; set; }
}
