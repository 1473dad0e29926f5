/*
 * Names one map, by an id fixed at construction, for a single synchronized operation.
 */
using Microsoft.AspNetCore.Http;
using MediatR;

namespace DomainServices.Contracts.Synchronization.Map;

public class SingleMapOperationSynchronizationContract
{
    public Guid MapId { get; }

    public SingleMapOperationSynchronizationContract(Guid mapId)
    {
        MapId = mapId;
    }
}
