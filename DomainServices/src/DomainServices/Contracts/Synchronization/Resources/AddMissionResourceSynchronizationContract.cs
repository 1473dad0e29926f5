/*
 * Bundles an AddResourceInputContract with two dependent-item create records, one for the resource
 * and one for the mission resource, each carrying its own id and timestamps. It also implements
 * IResolveNoneExistsDependenciesContract and IRemovePropertyValueContract.
 */
using Interfaces.CommonServices;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Mission.Resources;

namespace DomainServices.Contracts.Synchronization.Resources;

/// <summary>
/// Contains AddResource contract and individual properties due to optimaztion
/// </summary>
public class AddMissionResourceSynchronizationContract : IResolveNoneExistsDependenciesContract, IRemovePropertyValueContract
{
    public AddResourceInputContract ResourceContract { get; set; }
    public BaseSynchronizationDependentItemCreateContract Resource { get; set; }
    public BaseSynchronizationDependentItemCreateContract MissionResource { get; set; }

}
