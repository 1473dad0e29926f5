using Common.Enums;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Maps.Events;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Contracts.Synchronization.Maps;
using DomainServices.Interfaces.Maps;
using DomainServices.Interfaces.Synchronization;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Maps;

/// <inheritdoc />
public class MapElementSynchronizationSubservice : IMapElementSynchronizationSubservice
{
    private readonly IRepository<DomainModel.Entitites.Maps.Map> mapsRepository;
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
        var createContract = new BaseSynchronizationCreateContract<MapElementEventContract>(mapEventContract,
            dateCreated);

        var missionEvent = await PrepareMapEvent(mapId, elementId, createContract, SynchronizationEventType.AddMapElementEvent);
        await synchronizationEventEmitterService.EmitEvent(missionEvent);
    }

    /// <inheritdoc />
    public async Task PublishMapElementMoveEvent(Guid mapId,
                                                 MapElementEventContract mapEventContract, bool persistence,
                                                 Guid elementId, DateTime dateModified)
    {
        var moveContract = new BaseSynchronizationUpdateContract<MapElementEventContract>(mapEventContract,
            dateModified);
        var missionEvent = await PrepareMapEvent(mapId, elementId, moveContract, SynchronizationEventType.MoveMapElementEvent);
        await synchronizationEventEmitterService.EmitEvent(missionEvent);
    }

    /// <inheritdoc />
    public async Task PublishMapElementRemoveEvent(Guid mapId,
                                                   MapElementEventContract mapEventContract, bool persistence,
                                                   Guid elementId, DateTime dateRemoved)
    {
        var moveContract = new BaseSynchronizationUpdateContract<MapElementEventContract>(mapEventContract,
            DateTime.UtcNow);
        var missionEvent = await PrepareMapEvent(mapId, elementId, moveContract, SynchronizationEventType.RemoveMapElementEvent);
        await synchronizationEventEmitterService.EmitEvent(missionEvent);
    }

    /// <inheritdoc />
    public async Task PublishMapElementUpdateEvent(Guid mapId,
                                                   MapElementEventContract mapEventContract, bool persistence,
                                                   Guid elementId, DateTime dateModified)
    {
        var moveContract = new BaseSynchronizationUpdateContract<MapElementEventContract>(mapEventContract,
            dateModified);
        var missionEvent = await PrepareMapEvent(mapId, elementId, moveContract, SynchronizationEventType.UpdateMapElementEvent);
        await synchronizationEventEmitterService.EmitEvent(missionEvent);
    }

    /// <inheritdoc />
    public async Task PublishMapLayerAddEvent(Guid mapId,
                                              MapLayerEventContract mapLayerEventContract, bool persistence,
                                              Guid elementId, DateTime dateCreated)
    {
        if ((mapLayerEventContract.LayerType != MapLayerType.RectangleMarker) ||
            (mapLayerEventContract.EventType != MapEventType.Create))
        {
            var moveContract = new BaseSynchronizationCreateContract<MapLayerEventContract>(mapLayerEventContract,
                dateCreated);
            var missionEvent = await PrepareMapEvent(mapId, elementId, moveContract, SynchronizationEventType.AddMapLayerEvent);
            await synchronizationEventEmitterService.EmitEvent(missionEvent);
        }
    }

    /// <inheritdoc />
    public async Task PublishMapLayerRemoveEvent(Guid mapId,
                                                 MapLayerEventContract mapLayerEventContract, bool persistence,
                                                 Guid elementId, DateTime dateRemoved)
    {
        var moveContract = new BaseSynchronizationCreateContract<MapLayerEventContract>(mapLayerEventContract,
            dateRemoved);
        var missionEvent = await PrepareMapEvent(mapId, elementId, moveContract, SynchronizationEventType.RemoveMapLayerEvent);
        await synchronizationEventEmitterService.EmitEvent(missionEvent);
    }

    /// <inheritdoc />
    public async Task PublishMapLayerUpdateEvent(Guid mapId,
                                                 MapLayerEventContract mapLayerEventContract, bool persistence,
                                                 Guid elementId, DateTime dateModified)
    {
        var moveContract = new BaseSynchronizationUpdateContract<MapLayerEventContract>(mapLayerEventContract,
            dateModified);
        var missionEvent = await PrepareMapEvent(mapId, elementId, moveContract, SynchronizationEventType.UpdateMapLayerEvent);
        await synchronizationEventEmitterService.EmitEvent(missionEvent);
    }

    /// <inheritdoc />
    public async Task PublishMapLinkedMapAddEvent(Guid mapId,
                                                  MapLinkedMapEventContract mapLinkedMapEventContract, bool persistence,
                                                  Guid elementId, DateTime dateCreated)
    {
        var moveContract = new BaseSynchronizationCreateContract<MapLinkedMapEventContract>(mapLinkedMapEventContract,
            dateCreated);
        var missionEvent = await PrepareMapEvent(mapId, elementId, moveContract, SynchronizationEventType.AddMapLinkedMapEvent);
        await synchronizationEventEmitterService.EmitEvent(missionEvent);
    }

    /// <inheritdoc />
    public async Task PublishMapLinkedMapRemoveEvent(Guid mapId,
                                                     MapLinkedMapEventContract mapLinkedMapEventContract,
                                                     bool persistence, Guid elementId, DateTime dateRemoved)
    {
        var moveContract = new BaseSynchronizationUpdateContract<MapLinkedMapEventContract>(mapLinkedMapEventContract,
            dateRemoved);
        var missionEvent = await PrepareMapEvent(mapId, elementId, moveContract, SynchronizationEventType.RemoveMapLinkedMapEvent);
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
        var missionEvent = await PrepareMapEvent(mapId, elementId, moveContract, SynchronizationEventType.UpdateMapLinkedMapEvent);
        await synchronizationEventEmitterService.EmitEvent(missionEvent);
    }

    /// <inheritdoc />
    public async Task PublishMapWeatherInfoEvent(Guid mapId,
                                                 MapEventContract mapEventContract,
                                                 bool persistence,
                                                 Guid elementId, DateTime dateModified)
    {
        var moveContract = new BaseSynchronizationUpdateContract<MapEventContract>(mapEventContract,
            dateModified);
        var missionEvent = await PrepareMapEvent(mapId, elementId, moveContract, SynchronizationEventType.MapWeatherInfoEvent);
        await synchronizationEventEmitterService.EmitEvent(missionEvent);
    }

    /// <inheritdoc />
    public async Task PublishMapUpdateViewportParametersEvent(Guid mapId,
                                                              MapEventContract mapEventContract,
                                                              bool persistence, DateTime mapDateModified)
    {
        var moveContract = new BaseSynchronizationUpdateContract<MapEventContract>(mapEventContract,
            mapDateModified);
        var missionEvent = await PrepareMapEvent(mapId, mapId, moveContract, SynchronizationEventType.UpdateMapViewportEvent);
        await synchronizationEventEmitterService.EmitEvent(missionEvent);
    }

    private async Task<BaseMissionSynchronizationEvent> PrepareMapEvent(Guid mapId, Guid elementId, object contract,
        SynchronizationEventType eventType)
    {
        var map = await mapsRepository.GetSingleByIdAsync(mapId);
        var missionEvent =
            new BaseMissionSynchronizationEvent(eventType,
                                                SynchronizationEventCategory.MapElement,
                                                map.MissionId,
                                                contract,
                                                elementId,
                                                map.SiteId);
        return missionEvent;
    }
}
