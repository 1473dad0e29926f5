/*
 * Turns changes to a map's elements, layers, linked maps, weather info and viewport into mission
 * synchronization events and hands each one to the synchronization emitter. Every public method
 * follows the same three awaited steps: it wraps the incoming event contract in a create or update
 * synchronization contract carrying a timestamp, then passes it to PrepareMapEvent, then emits the
 * result. PrepareMapEvent loads the map so that the event can carry the map's mission and site
 * ids. Apart from the two injected dependencies, the class holds no state between calls.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Maps.Events;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Maps;
using DomainServices.Interfaces.Synchronization;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Maps;

/// <inheritdoc />
public class MapElementSynchronizationSubservice : IMapElementSynchronizationSubservice
{
    /// <summary>
    /// Map repository, used only by PrepareMapEvent to resolve the mission and site ids that each
    /// emitted event is tagged with.
    /// </summary>
    private readonly IRepository<DomainModel.Entitites.Maps.Map> mapsRepository;
    /// <summary>
    /// Receives every event this class builds; each publish method awaits it before returning.
    /// </summary>
    private readonly ISynchronizationEventEmitterService synchronizationEventEmitterService;

    public MapElementSynchronizationSubservice(IRepository<DomainModel.Entitites.Maps.Map> mapsRepository,
                                               ISynchronizationEventEmitterService synchronizationEventEmitterService)
    {
        this.mapsRepository = mapsRepository;
        this.synchronizationEventEmitterService = synchronizationEventEmitterService;
    }

    /// <inheritdoc />
    public async Task PublishMapElementAddEvent(Guid mapId,
                                                MapElementEventContract mapEventContract, bool persistence,
                                                Guid elementId, DateTime dateCreated)
    {
        // An element add is wrapped as a create contract, stamped with the caller's creation time.
        var createContract = new BaseSynchronizationCreateContract<MapElementEventContract>(mapEventContract,
            dateCreated);

        // The element id becomes the event's target id, while the map id is used only to find the
        // owning mission and site.
        var missionEvent = await PrepareMapEvent(mapId, elementId, createContract, SynchronizationEventType.Mission_Map_Add_Element);
        // The emit is awaited, so a failure in the emitter reaches the caller of the publish
        // method.
        await synchronizationEventEmitterService.EmitEvent(missionEvent);
    }

    /// <inheritdoc />
    public async Task PublishMapElementMoveEvent(Guid mapId,
                                                 MapElementEventContract mapEventContract, bool persistence,
                                                 Guid elementId, DateTime dateModified)
    {
        // Moves are sent as update contracts rather than create contracts, and they carry the
        // caller's modification time.
        var moveContract = new BaseSynchronizationUpdateContract<MapElementEventContract>(mapEventContract,
            dateModified);
        var missionEvent = await PrepareMapEvent(mapId, elementId, moveContract, SynchronizationEventType.Mission_Map_Move_Element);
        await synchronizationEventEmitterService.EmitEvent(missionEvent);
    }

    /// <inheritdoc />
    public async Task PublishMapElementRemoveEvent(Guid mapId,
                                                   MapElementEventContract mapEventContract, bool persistence,
                                                   Guid elementId, DateTime dateRemoved)
    {
        // The contract is stamped with DateTime.UtcNow, read at the moment this line runs.
        var moveContract = new BaseSynchronizationUpdateContract<MapElementEventContract>(mapEventContract,
            DateTime.UtcNow);
        var missionEvent = await PrepareMapEvent(mapId, elementId, moveContract, SynchronizationEventType.Mission_Map_Remove_Element);
        await synchronizationEventEmitterService.EmitEvent(missionEvent);
    }

    /// <inheritdoc />
    public async Task PublishMapElementUpdateEvent(Guid mapId,
                                                   MapElementEventContract mapEventContract, bool persistence,
                                                   Guid elementId, DateTime dateModified)
    {
        // Element updates are wrapped the same way as moves; only the synchronization event type
        // passed below distinguishes them.
        var moveContract = new BaseSynchronizationUpdateContract<MapElementEventContract>(mapEventContract,
            dateModified);
        var missionEvent = await PrepareMapEvent(mapId, elementId, moveContract, SynchronizationEventType.Mission_Map_Update_Element);
        await synchronizationEventEmitterService.EmitEvent(missionEvent);
    }

    /// <inheritdoc />
    public async Task PublishMapLayerAddEvent(Guid mapId,
                                              MapLayerEventContract mapLayerEventContract, bool persistence,
                                              Guid elementId, DateTime dateCreated)
    {
        // An event is emitted unless it is both a RectangleMarker layer and an Add event. For
        // example, a RectangleMarker with EventType Update is emitted, and a Polygon-type layer
        // with Add is emitted, but a RectangleMarker with Add produces nothing.
        if ((mapLayerEventContract.LayerType != MapLayerType.RectangleMarker) ||
            (mapLayerEventContract.EventType != MapEventType.Add))
        {
            // Layer adds are wrapped as create contracts stamped with the caller's creation time.
            var moveContract = new BaseSynchronizationCreateContract<MapLayerEventContract>(mapLayerEventContract,
                dateCreated);
            var missionEvent = await PrepareMapEvent(mapId, elementId, moveContract, SynchronizationEventType.Mission_Map_Add_Layer);
            await synchronizationEventEmitterService.EmitEvent(missionEvent);
        }
    }

    /// <inheritdoc />
    public async Task PublishMapLayerRemoveEvent(Guid mapId,
                                                 MapLayerEventContract mapLayerEventContract, bool persistence,
                                                 Guid elementId, DateTime dateRemoved)
    {
        // Layer removals are wrapped as create contracts carrying the removal time.
        var moveContract = new BaseSynchronizationCreateContract<MapLayerEventContract>(mapLayerEventContract,
            dateRemoved);
        var missionEvent = await PrepareMapEvent(mapId, elementId, moveContract, SynchronizationEventType.Mission_Map_Remove_Layer);
        await synchronizationEventEmitterService.EmitEvent(missionEvent);
    }

    /// <inheritdoc />
    public async Task PublishMapLayerUpdateEvent(Guid mapId,
                                                 MapLayerEventContract mapLayerEventContract, bool persistence,
                                                 Guid elementId, DateTime dateModified)
    {
        // Layer updates are wrapped as update contracts with the caller's modification time.
        var moveContract = new BaseSynchronizationUpdateContract<MapLayerEventContract>(mapLayerEventContract,
            dateModified);
        var missionEvent = await PrepareMapEvent(mapId, elementId, moveContract, SynchronizationEventType.Mission_Map_Update_Layer);
        await synchronizationEventEmitterService.EmitEvent(missionEvent);
    }

    /// <inheritdoc />
    public async Task PublishMapLinkedMapAddEvent(Guid mapId,
                                                  MapLinkedMapEventContract mapLinkedMapEventContract, bool persistence,
                                                  Guid elementId, DateTime dateCreated)
    {
        // Linked-map adds are wrapped as create contracts with the caller's creation time.
        var moveContract = new BaseSynchronizationCreateContract<MapLinkedMapEventContract>(mapLinkedMapEventContract,
            dateCreated);
        var missionEvent = await PrepareMapEvent(mapId, elementId, moveContract, SynchronizationEventType.Mission_Map_LinkedMap_Add);
        await synchronizationEventEmitterService.EmitEvent(missionEvent);
    }

    /// <inheritdoc />
    public async Task PublishMapLinkedMapRemoveEvent(Guid mapId,
                                                     MapLinkedMapEventContract mapLinkedMapEventContract,
                                                     bool persistence, Guid elementId, DateTime dateRemoved)
    {
        // Linked-map removals are wrapped as update contracts carrying the removal time.
        var moveContract = new BaseSynchronizationUpdateContract<MapLinkedMapEventContract>(mapLinkedMapEventContract,
            dateRemoved);
        var missionEvent = await PrepareMapEvent(mapId, elementId, moveContract, SynchronizationEventType.Mission_Map_LinkedMap_Remove);
        await synchronizationEventEmitterService.EmitEvent(missionEvent);
    }

    /// <inheritdoc />
    public async Task PublishMapLinkedMapUpdateEvent(Guid mapId,
                                                     MapLinkedMapEventContract mapLinkedMapEventContract,
                                                     bool persistence,
                                                     Guid elementId, DateTime dateModified)
    {
        var moveContract = new BaseSynchronizationUpdateContract<MapLinkedMapEventContract>(mapLinkedMapEventContract,
            dateModified);
        var missionEvent = await PrepareMapEvent(mapId, elementId, moveContract, SynchronizationEventType.Mission_Map_LinkedMap_Update);
        await synchronizationEventEmitterService.EmitEvent(missionEvent);
    }

    /// <inheritdoc />
    public async Task PublishMapWeatherInfoEvent(Guid mapId,
                                                 MapEventContract mapEventContract,
                                                 bool persistence,
                                                 Guid elementId, DateTime dateModified)
    {
        // Weather info is carried in the general map event contract, wrapped as an update with the
        // caller's modification time.
        var moveContract = new BaseSynchronizationUpdateContract<MapEventContract>(mapEventContract,
            dateModified);
        var missionEvent = await PrepareMapEvent(mapId, elementId, moveContract, SynchronizationEventType.Mission_Map_WeatherInfo);
        await synchronizationEventEmitterService.EmitEvent(missionEvent);
    }

    /// <inheritdoc />
    public async Task PublishMapUpdateViewportParametersEvent(Guid mapId,
                                                              MapEventContract mapEventContract,
                                                              bool persistence, DateTime mapDateModified)
    {
        // The viewport change applies to the map as a whole, so no element id is supplied.
        var moveContract = new BaseSynchronizationUpdateContract<MapEventContract>(mapEventContract,
            mapDateModified);
        // The map id is passed as both the lookup id and the target id, so the emitted event
        // points at the map itself.
        var missionEvent = await PrepareMapEvent(mapId, mapId, moveContract, SynchronizationEventType.Mission_Map_UpdateViewportParameters);
        await synchronizationEventEmitterService.EmitEvent(missionEvent);
    }

    /// <summary>
    /// Builds the mission-level event shared by all publish methods. The contract is taken as
    /// object so that every contract type above can flow through the same path, and every event is
    /// filed under the Mission_Maps category.
    /// </summary>
    private async Task<BaseMissionSynchronizationEvent> PrepareMapEvent(Guid mapId, Guid elementId, object contract,
        SynchronizationEventType eventType)
    {
        // This repository read happens on every publish, so each event costs one map lookup before
        // anything is emitted.
        var map = await mapsRepository.GetSingleByIdAsync(mapId);
        // The mission and site ids come from the stored map, not from the contract, so events are
        // routed to whatever mission the map belongs to at this moment.
        var missionEvent =
            new BaseMissionSynchronizationEvent(eventType,
                                                SynchronizationEventCategory.Mission_Maps,
                                                map.MissionId,
                                                contract,
                                                elementId,
                                                map.SiteId);
        return missionEvent;
    }
}
