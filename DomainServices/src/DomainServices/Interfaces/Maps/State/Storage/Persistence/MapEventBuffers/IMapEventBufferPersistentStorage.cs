/*
 * Persistent event buffer for one map. It applies buffered events, then reads or removes them by a
 * commit date and time.
 */
using DomainServices.Dto.Maps.Events;
using DomainServices.Interfaces.Maps.State.Storage.Abstractions;

namespace DomainServices.Interfaces.Maps.State.Storage.Persistence.MapEventBuffers;

internal interface IMapEventBufferPersistentStorage : IMapDependentStorage
{
    bool TryApplyEvent(BufferedEventDto eventDto);

    IEnumerable<BufferedEventDto> GetEvents(DateTime commitDateTime);

    void RemoveEvents(DateTime commitDateTime);
}
