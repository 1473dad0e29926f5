/*
 * Result of adding a CRM task: the new id and the skipped text receivers, which are empty by
 * default.
 */
namespace DomainServices.Contracts.Mission.Crm;

public class AddCrmTaskContractResult
{
    public Guid CrmTaskId { get; set; }
    public IEnumerable<SkippedTextReceiverContract> SkippedTextReceivers { get; set; } = Enumerable.Empty<SkippedTextReceiverContract>();
}
