/*
 * Pairs one message id with the global number assigned to it.
 */
using MediatR;

namespace DomainServices.Contracts.Synchronization.Messages;

public class SynchronizationAssignMessageGlobalNumberContract
{
    public Guid MessageId { get; set; }
    public string GlobalNumber { get; set; }

    public SynchronizationAssignMessageGlobalNumberContract(Guid messageId, string globalNumber)
    {
        MessageId = messageId;
        GlobalNumber = globalNumber;
    }
}
