/*
 * In-memory event buffer for one map. It applies buffered events, reads or removes events bounded
 * by a maximum date, and can force a reload or an unload.
 */
using DomainServices.Dto.Maps.Events;
using DomainServices.Interfaces.Maps.State.Storage.Abstractions;

namespace DomainServices.Interfaces.Maps.State.Storage.InMemory.MapEventBuffers;

internal interface IMapEventBufferInMemoryStorage : IMapDependentStorage
{
    bool TryApplyEvent(BufferedEventDto contract);

    IEnumerable<BufferedEventDto> GetEvents(DateTime maxDate);

    void RemoveEvents(DateTime maxDate);

    void ForceReload();

    void ForceUnload();
}
