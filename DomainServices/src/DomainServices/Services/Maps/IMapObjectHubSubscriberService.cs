/*
 * Tracks hub connection ids against map ids and exposes the ids of maps with active connections;
 * connection ids may be null.
 */
namespace DomainServices.Services.Maps;

public interface IMapObjectHubSubscriberService
{
    void AddConnection(string? connectionId, Guid mapId);

    void RemoveConnection(string? connectionId);

    List<Guid> GetActiveMapIds();
}
