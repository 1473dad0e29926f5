/*
 * Holds one resource row with a name, symbol bytes and personnel counts, and derives their total.
 */
namespace DomainServices.Dto.Reports;

public class OrganogramAreaResourceReportDto
{
    public string Name { get; set; }
    public byte[] Symbol { get; set; }
    public int ActualResourceLeader { get; set; }
    public int ActualGroupLeader { get; set; }
    public int ActualStaff { get; set; }
    public int ActualSCBACount { get; set; }

    /// <summary>
    /// Recomputed on every read from the three personnel counts, leaving out ActualSCBACount. For
    /// example, 1 + 2 + 5 gives 8.
    /// </summary>
    public int ResourcesSum => ActualResourceLeader + ActualGroupLeader + ActualStaff;
}
