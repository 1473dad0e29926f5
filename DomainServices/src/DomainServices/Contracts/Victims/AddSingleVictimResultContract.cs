/*
 * Returns the new victim's id together with the report data for that victim.
 */
namespace DomainServices.Contracts.Victims;

public class AddSingleVictimResultContract
{
    public Guid VictimId { get; set; }

    public SingleVictimReportDataContract VictimsReportData { get; set; }
}
