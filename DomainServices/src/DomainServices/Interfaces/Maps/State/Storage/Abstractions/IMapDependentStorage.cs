/*
 * Storage bound to one map id, set per instance, which opens atomic operation scopes returned as
 * IDisposable.
 */
namespace DomainServices.Interfaces.Maps.State.Storage.Abstractions;

public interface IMapDependentStorage
{
    public Guid MapId { get; }

    public void SetInstanceMapId(Guid mapId);

    public IDisposable CreateAtomicOperationScope();
}
