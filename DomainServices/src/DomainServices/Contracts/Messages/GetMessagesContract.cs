/*
 * Pairs a collection of message contracts with a separate integer total count.
 */
namespace DomainServices.Contracts.Messages;

public class GetMessagesContract
{
    public IEnumerable<MessageContract> Messages { get; set; }
    
    public int TotalMessagesCount { get; set; }
}
