using DomainServices.Dto.Maps.Events;
using DomainServices.Dto.Maps.State;
using DomainServices.Interfaces.Maps.State.Storage;
using DomainServices.Interfaces.Maps.State.Storage.Factories;
using DomainServices.Interfaces.Maps.State.Storage.InMemory.Maps;
using DomainServices.Interfaces.Maps.State.Storage.Persistence.Maps;
using MediatR;

namespace DomainServices.Services.Maps.State.Storage;

/// <summary>
/// Coordinates persistent storage, the in-memory copy and notifications so that the database stays
/// the source of truth and the in-memory copy follows it.
/// </summary>
internal class MapStorageService(
    IMapInMemoryStorageFactory mapInMemoryStorageFactory,
    IMapPersistentStorageFactory mapPersistentStorageFactory,
    IMapEventNotificationFactory mapEventNotificationFactory,
    IMediator mediator) : IMapStorageService
{
    private readonly IMapInMemoryStorageFactory mapInMemoryStorageFactory = mapInMemoryStorageFactory;
    private readonly IMapPersistentStorageFactory mapPersistentStorageFactory = mapPersistentStorageFactory;
    private readonly IMapEventNotificationFactory mapEventNotificationFactory = mapEventNotificationFactory;
    private readonly IMediator mediator = mediator;

    /// <summary>
    /// Attempts to add a map event to the specified map's in-memory and persistent storage.
    /// </summary>
    /// <remarks>The method locks the map's in-memory storage to ensure atomicity of persistent and in-memory
    /// updates. If the in-memory update fails after the event was persisted, the in-memory storage is reloaded. This method should be used
    /// instead of directly adding events to the persistent storage to ensure in-memory state is in sync with persistent
    /// storage.</remarks>
    /// <param name="eventDto">The data transfer object representing the map event to add. Cannot be null.</param>
    /// <returns><see langword="true"/> if the event was successfully persisted;
    /// otherwise, <see langword="false"/>.</returns>
    /// <exception cref="ArgumentNullException">Thrown if <paramref name="eventDto"/> is null.</exception>
    public bool TryAddEvent(BaseMapEventDto eventDto)
    {
        if (eventDto is null)
        {
            throw new ArgumentNullException(nameof(eventDto));
        }

        IDisposable operationLoop;
        // The in-memory storage is created first because its atomic scope is the outer lock for
        // the whole write.
        IMapInMemoryStorage mapInMemoryContext = this.mapInMemoryStorageFactory.Create(eventDto.MapId);
        INotification? notification;

        // The scope is held across both the database write and the in-memory update, so no other
        // event for this map can slip in between and reorder the two copies.
        using (operationLoop = mapInMemoryContext.CreateAtomicOperationScope())
        {
            // Ensure loaded and lock map single-storage for entire operation to prevent overlapping storage and events.
            IMapPersistentStorage mapPersistentStorage = this.mapPersistentStorageFactory.Create(eventDto.MapId);
            // Loading happens before the database write; loading afterwards would already include
            // this event and applying it again in memory would then double it.
            mapInMemoryContext.EnsureLoaded();

            // try to perist at first
            if (!mapPersistentStorage.TryApplyEvent(eventDto))
            {
                // operation fails
                return false;
            }
            else
            {
                // Now try to update the in memory storage
                if (!mapInMemoryContext.TryApplyEvent(eventDto))
                {
                    // Error in apply event in memory-storage. Ensured storage out of sync - force reload.
                    mapInMemoryContext.ForceReload();
                }
            }
        }

        // Bring up potential notifications only if storage locks are released - mediR is completely asynchronous!
        notification = this.mapEventNotificationFactory.Create(eventDto);
        // Publishing blocks until all handlers finish, but only after the scope is disposed, so
        // handlers that read map state cannot deadlock on the map lock.
        this.mediator.Publish(notification).Wait();

        // operation succeeded
        return true;
    }

    /// <summary>
    /// Gets the current state of the specified map, ensuring that in-mmeory storage is initialized if necessary.
    /// </summary>
    /// <param name="mapId">The unique identifier of the map whose state is requested.</param>
    /// <returns>The current state of the map.</returns>
    public MapStateDto GetCurrentState(Guid mapId)
    {
        // Reads only the in-memory copy; callers see the state as of the last applied or reloaded
        // event.
        IMapInMemoryStorage mapInMemoryContext = this.mapInMemoryStorageFactory.Create(mapId);
        return mapInMemoryContext.GetState();
    }

    /// <summary>
    /// Gets the current list of map elements of the specified map, ensuring that in-mmeory storage is initialized if necessary.
    /// </summary>
    /// <param name="mapId">The unique identifier of the map whose elements are requested.</param>
    /// <returns>The current map elements of the map.</returns>
    public IEnumerable<MapElementStateDto> GetCurrentMapElements(Guid mapId)
    {
        IMapInMemoryStorage mapInMemoryContext = this.mapInMemoryStorageFactory.Create(mapId);
        return mapInMemoryContext.GetMapElements();
    }

    /// <summary>
    /// Gets the linked maps of the specified map from its in-memory storage.
    /// </summary>
    /// <param name="mapId">The unique identifier of the map whose linked maps are requested.</param>
    /// <returns>The linked maps of the map.</returns>
    public IEnumerable<MapLinkedMapStateDto> GetLinkedMaps(Guid mapId)
    {
        IMapInMemoryStorage mapInMemoryContext = this.mapInMemoryStorageFactory.Create(mapId);
        return mapInMemoryContext.GetLinkedMaps();
    }

    /// <summary>
    /// Unloads the in-memory storage for the specified map, removing it from memory.
    /// </summary>
    /// <remarks>Unloading a map may free up memory resources associated with the map.</remarks>
    /// <param name="mapId">The unique identifier of the map to unload from in-memory storage.</param>
    public void Unload(Guid mapId)
    {
        IMapInMemoryStorage mapInMemoryContext = this.mapInMemoryStorageFactory.Create(mapId);
        // Dropping the in-memory copy is harmless because the next access through the factory and
        // EnsureLoaded rebuilds it from the database.
        mapInMemoryContext.ForceUnload();
    }
}
