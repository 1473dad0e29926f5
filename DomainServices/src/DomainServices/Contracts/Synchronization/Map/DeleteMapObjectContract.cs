/*
 * Names one map object to delete and its map; both ids are fixed at construction.
 */
using MediatR;

namespace DomainServices.Contracts.Synchronization.Map;

public class DeleteMapObjectContract
{
    public Guid EntityId { get; }
    public Guid MapId { get; }

    public DeleteMapObjectContract(Guid entityId, Guid mapId)
    {
        this.EntityId = entityId;
        this.MapId = mapId;
    }
}
