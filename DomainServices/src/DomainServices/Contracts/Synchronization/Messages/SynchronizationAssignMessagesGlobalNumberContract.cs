/*
 * Batch of message global-number assignments for one site; the list is stored as passed.
 */
using MediatR;

namespace DomainServices.Contracts.Synchronization.Messages;

public class SynchronizationAssignMessagesGlobalNumberContract
{
    public List<SynchronizationAssignMessageGlobalNumberContract> Items { get; set; }

    public Guid SiteId { get; set; }

    public SynchronizationAssignMessagesGlobalNumberContract(List<SynchronizationAssignMessageGlobalNumberContract> items, Guid siteId)
    {
        Items = items;
        SiteId = siteId;
    }
}
