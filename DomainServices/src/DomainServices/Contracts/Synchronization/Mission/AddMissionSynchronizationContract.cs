/*
 * Abstract base for mission-add payloads: creator, command area, dispatch area, map and basemap.
 */
using MediatR;
using DomainServices.Dto.Synchronization.Mission;

namespace DomainServices.Contracts.Synchronization.Mission;

public abstract class AddMissionSynchronizationContract
{
    public Guid UserCreatorId { get; set; }

    public BaseSynchronizationDependentItemCreateContract CommandArea { get; set; }

    public BaseSynchronizationDependentItemCreateContract DispatchArea { get; set; }

    public BaseSynchronizationDependentItemCreateContract Map { get; set; }

    public Guid BasemapId { get; set; }
}
