/*
 * Carries a plain list of message ids with no other data per message.
 */
namespace DomainServices.Contracts.Messages;

public class GetRelatedMessagesContract
{
    public List<Guid> IdsOfMessages { get; set; }
}
