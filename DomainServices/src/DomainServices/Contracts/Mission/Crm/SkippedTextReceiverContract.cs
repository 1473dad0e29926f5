/*
 * A text receiver that was skipped, with its optional group name.
 */
namespace DomainServices.Contracts.Mission.Crm;

public class SkippedTextReceiverContract
{
    public string? ReceiverGroupName { get; set; }

    public string SkippedTextReceiverName { get; set; }
}
