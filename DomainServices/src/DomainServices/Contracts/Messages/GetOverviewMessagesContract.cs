/*
 * Holds overview message contracts and a total count, and implements ICacheableEntity
 * parameterised by OverviewFilterContract.
 */
using DomainServices.Contracts.Overview;
using Interfaces.CommonServices;

namespace DomainServices.Contracts.Messages;

public class GetOverviewMessagesContract : ICacheableEntity<OverviewFilterContract>
{
    public IEnumerable<OverviewMessageContract> Messages { get; set; }
    
    public int TotalMessagesCount { get; set; }
}
