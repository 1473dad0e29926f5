/*
 * Result of updating a task; skipped text receivers default to empty.
 */
namespace DomainServices.Contracts.Mission.Crm;

public class UpdateCrmTaskContractResult
{
    public IEnumerable<SkippedTextReceiverContract> SkippedTextReceivers { get; set; } = Enumerable.Empty<SkippedTextReceiverContract>();
}
