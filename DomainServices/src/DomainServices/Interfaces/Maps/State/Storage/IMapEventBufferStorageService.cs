/*
 * Buffers map events and commits them by token. A map's commit token selects the events to read
 * and then to remove as committed. Unload drops a map's buffer.
 */
using DomainServices.Dto.Maps;
using DomainServices.Dto.Maps.Events;

namespace DomainServices.Interfaces.Maps.State.Storage;

internal interface IMapEventBufferStorageService
{
    MapCommitTokenDto GetCommitToken(Guid mapId);

    bool TryAddEvent(BaseMapEventDto dto);

    IEnumerable<BaseMapEventDto> GetCommitEvents(MapCommitTokenDto commitToken);

    void RemoveCommitedEvents(MapCommitTokenDto commitToken);

    void Unload(Guid mapId);
}
