/*
 * Created message ids and skipped receivers; unlike the other result contracts, both default to
 * null.
 */
namespace DomainServices.Contracts.Mission.Crm;

public class UpdateCrmTaskReceiversResultContract
{
    public IEnumerable<Guid>? CreatedMessagesIds { get; set; } = null;
    public IEnumerable<SkippedTextReceiverContract>? SkipedTextReceivers { get; set; } = null;
}
