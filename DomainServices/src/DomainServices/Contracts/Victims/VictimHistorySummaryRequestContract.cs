/*
 * Lists victim ids for a history summary request; VictimIds defaults to null.
 */
namespace DomainServices.Contracts.Victims;

public class VictimHistorySummaryRequestContract
{
    public IEnumerable<Guid> VictimIds { get; set; }
}
