/*
 * Writes map events to the database through the handler registered for each event's category and
 * type, and reads the current map state back with an untracked query.
 */
using DomainModel.Entitites.Maps;
using DomainServices.Dto.Maps.Events;
using DomainServices.Dto.Maps.State;
using DomainServices.Interfaces.Maps.State.Storage.Persistence.Maps;
using DomainServices.Services.Maps.State.Storage.Abstractions;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Maps.State.Storage.Persistence.Maps;

internal class DatabaseMapPersistentStorage(IRepository<Map> mapRepository, IDmpsEventHandlerFactory eventHandlerFactory)
    : MapDependentStorageBase<DatabaseMapPersistentStorage>, IMapPersistentStorage
{
    private readonly IRepository<Map> mapRepository = mapRepository;
    private readonly IDmpsEventHandlerFactory eventHandlerFactory = eventHandlerFactory;

    /// <inheritdoc/>
    public bool TryApplyEvent(BaseMapEventDto eventDto)
    {
        if (eventDto is null)
        {
            throw new ArgumentNullException(nameof(eventDto));
        }

        // Enforce sequential per-map update processing using shared per-map lock
        lock (PerMapSyncRoot)
        {
            // The factory throws if no handler matches the category and type pair, and
            // SingleOrDefault throws if more than one does.
            IDmpsEventHandler eventHandler = this.eventHandlerFactory.Create(eventDto.EventCategory, eventDto.EventType);
            // Blocks on the async handler because await is not allowed inside a lock body; a
            // handler exception becomes false in the base Handle.
            return eventHandler.Handle(eventDto).GetAwaiter().GetResult();
        }
    }

    /// <inheritdoc/>
    public MapStateDto GetState()
    {
        // Single throws when no map with this id is left; maps with DeleteDate set are excluded.
        Map map = this.mapRepository.GetMany(m => m.Id == this.MapId && !m.DeleteDate.HasValue, nameof(Map.MapElements), nameof(Map.MapLayers), nameof(Map.LinksToMaps)).AsNoTracking().Single();
        return new MapStateDto(map);
    }
}
