/*
 * Applies mission map synchronization events. Each event's JSON contract is deserialized and
 * passed to map, editing, event or map-object services once existence checks pass. HandleEvent and
 * ResolveEvent both open a scope for the event's session, ignore non-mission events, run the base
 * step, then switch on EventType. Handle paths check existence without any date. Many Resolve
 * paths also require the stored row to be no newer than the event, and they return whether the
 * change was applied. An editing request for an unknown map id can rebuild the mission's only live
 * map under that id.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Common;
using Common.Enums.EntityEnums;
using Contracts.Maps;
using DomainModel;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using DomainModel.Entitites.Maps;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Contracts.Synchronization.Map;
using DomainServices.Interfaces.Synchronization.Handlers;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using DomainModel.Enums;
using DomainServices.Contracts.MapObjects.Damages;
using DomainServices.Contracts.MapObjects.MapMarkers;
using DomainServices.Contracts.MapObjects.OrganogramAreas;
using DomainServices.Contracts.MapObjects.Resources;
using DomainServices.Contracts.Maps;
using DomainServices.Contracts.Maps.Events;
using DomainServices.Interfaces.Maps;

namespace DomainServices.Services.Synchronization.Handlers;

/// <summary>
/// The handler keeps only injected, readonly collaborators. Every call works through repositories,
/// facades and services, and no per-event state carries over between calls.
/// </summary>
public class MissionMapSynchronizationEventHandler : BaseSynchronizationEventHandler, IMissionSynchronizationEventHandler
{
    /// <summary>
    /// Used only by HandleInvalidMapId, to wrap the whole map rebuild in a shared data context
    /// scope.
    /// </summary>
    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
    /// <summary>
    /// The repositories have two roles. Their GetAll queries feed the Check...Existence helpers at
    /// the bottom of the class. The map, layer, element, setting and event repositories also write
    /// rows during HandleInvalidMapId.
    /// </summary>
    private readonly IRepository<Mission> missionsRepository;
    private readonly IRepository<OrganogramArea> organogramAreaRepository;
    private readonly IMapFacade mapFacade;
    private readonly IRepository<Map> mapRepository;
    private readonly IMapObjectService mapObjectService;
    private readonly IRepository<MapElement> mapElementRepository;
    private readonly IRepository<MapLayer> mapLayerRepository;
    private readonly IMapEventFacade mapEventFacade;
    private readonly IMapEditingFacade mapEditingFacade;
    private readonly IRepository<MapLinkedMap> mapLinkedMapRepository;
    private readonly IRepository<MapMarker> mapMarkerRepository;
    private readonly IRepository<MapEvent> mapEventRepository;
    private readonly IRepository<Resource> resourceRepository;
    private readonly IRepository<Damage> damageRepository;
    private readonly IRepository<MapSetting> mapSettingRepository;
    /// <summary>
    /// Begun at the start of HandleEvent and ResolveEvent with the event's CurrentSession, and
    /// disposed when either method returns.
    /// </summary>
    private readonly ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider;

    /// <summary>
    /// The category this handler reports, used to route synchronization events to it.
    /// </summary>
    public override SynchronizationEventCategory EventCategory { get => SynchronizationEventCategory.Mission_Maps; }

    /// <summary>
    /// Only stores the injected services; no queries or other work happen at construction.
    /// </summary>
    public MissionMapSynchronizationEventHandler(IMapFacade mapFacade,
        IMapEditingFacade mapEditingFacade,
        IMapEventFacade mapEventFacade,
        IMapObjectService mapObjectService,
        ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider,
        IRepository<OrganogramArea> organogramAreaRepository,
        IRepository<Mission> missionsRepository,
        IRepository<Map> mapRepository,
        IRepository<MapElement> mapElementRepository,
        IRepository<MapLayer> mapLayerRepository,
        IRepository<MapLinkedMap> mapLinkedMapRepository,
        IRepository<MapMarker> mapMarkerRepository,
        IRepository<MapEvent> mapEventRepository,
        IRepository<Resource> resourceRepository,
        IRepository<Damage> damageRepository,
        IRepository<MapSetting> mapSettingRepository,
        IDataContextProvider<DataEntitiesContext> dataContextProvider
    )
    {
        this.dataContextProvider = dataContextProvider;
        this.missionsRepository = missionsRepository;
        this.organogramAreaRepository = organogramAreaRepository;
        this.mapFacade = mapFacade;
        this.mapRepository = mapRepository;
        this.mapObjectService = mapObjectService;
        this.mapElementRepository = mapElementRepository;
        this.mapLayerRepository = mapLayerRepository;
        this.mapEventFacade = mapEventFacade;
        this.mapEditingFacade = mapEditingFacade;
        this.mapLinkedMapRepository = mapLinkedMapRepository;
        this.mapMarkerRepository = mapMarkerRepository;
        this.mapEventRepository = mapEventRepository;
        this.resourceRepository = resourceRepository;
        this.damageRepository = damageRepository;
        this.mapSettingRepository = mapSettingRepository;
        this.synchronizationHandlerScopeProvider = synchronizationHandlerScopeProvider;
    }

    /// <summary>
    /// Applies an event without any age check and returns nothing, so callers cannot tell whether a
    /// change happened. Event types missing from the switch do nothing after the base step.
    /// </summary>
    public override async Task HandleEvent(BaseSynchronizationEvent currentEvent)
    {
        // The scope is opened before the type test, so it also covers the early return for
        // non-mission events.
        using var scope = synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession);
        if (currentEvent is not BaseMissionSynchronizationEvent missionEvent)
            return;

        // The base step runs only for mission events, and before any map-specific work.
        await base.HandleEvent(currentEvent);
        switch (currentEvent.EventType)
        {
            case SynchronizationEventType.Mission_Map_IntialCreate:
                await HandleIntialCreateMapEvent(missionEvent);
                break;
            case SynchronizationEventType.Mission_Map_Create:
                await HandleCreateMapEvent(missionEvent);
                break;
            case SynchronizationEventType.Mission_Map_Request:
                await HandleMapRequest(missionEvent);
                break;
            case SynchronizationEventType.Mission_Map_Exit:
                await HandleExitMapEvent(missionEvent);
                break;
            case SynchronizationEventType.Mission_Map_ChangeName:
                await HandleEditNameMapEvent(missionEvent);
                break;
            case SynchronizationEventType.Mission_Map_Delete:
                await HandleDeleteMapEvent(missionEvent);
                break;
            // All eleven map-edit types go to one method, which switches on EventType again to
            // reach the specific handler.
            case SynchronizationEventType.Mission_Map_Add_Element:
            case SynchronizationEventType.Mission_Map_Move_Element:
            case SynchronizationEventType.Mission_Map_Remove_Element:
            case SynchronizationEventType.Mission_Map_Update_Element:
            case SynchronizationEventType.Mission_Map_Add_Layer:
            case SynchronizationEventType.Mission_Map_Remove_Layer:
            case SynchronizationEventType.Mission_Map_Update_Layer:
            case SynchronizationEventType.Mission_Map_LinkedMap_Add:
            case SynchronizationEventType.Mission_Map_LinkedMap_Update:
            case SynchronizationEventType.Mission_Map_WeatherInfo:
            case SynchronizationEventType.Mission_Map_UpdateViewportParameters:
                await HandleAddMapEventEvent(missionEvent);
                break;
            case SynchronizationEventType.Mission_Map_Update_Organogram_Area_Marker:
                await HandleUpdateOrganogramAreaMarker(missionEvent);
                break;
            case SynchronizationEventType.Mission_Map_Delete_Organogram_Area_Marker:
                await HandleDeleteOrganogramAreaMarker(missionEvent);
                break;
            case SynchronizationEventType.Mission_Map_Create_Map_Marker:
                await HandleCreateMapMarker(missionEvent);
                break;
            case SynchronizationEventType.Mission_Map_Update_Map_Marker:
                await HandleUpdateMapMarker(missionEvent);
                break;
            case SynchronizationEventType.Mission_Map_Delete_Map_Marker:
                await HandleDeleteMapMarker(missionEvent);
                break;
            case SynchronizationEventType.Mission_Map_Update_Resource_Marker:
                await HandleUpdateResourceMarker(missionEvent);
                break;
            case SynchronizationEventType.Mission_Map_Delete_Resource_Marker:
                await HandleDeleteResourceMarker(missionEvent);
                break;
            case SynchronizationEventType.Mission_Map_Update_Damage_Marker:
                await HandleUpdateDamageMarker(missionEvent);
                break;
            case SynchronizationEventType.Mission_Map_Delete_Damage_Marker:
                await HandleDeleteDamageMarker(missionEvent);
                break;
            case SynchronizationEventType.Mission_Map_PropertiesEdit:
                await HandleMapPropertiesEdit(missionEvent);
                break;
        }
    }

    /// <summary>
    /// Makes no existence check; the sharing options contract is passed straight to the editing
    /// facade. HandleEvent and ResolveEvent both call this same method.
    /// </summary>
    private async Task HandleMapPropertiesEdit(BaseMissionSynchronizationEvent missionEvent)
    {
        var contract = JsonHelper.ToSpecifiedType<UpdateMapSharingOptionsContract>(missionEvent.Contract);
        await mapEditingFacade.UpdateMapSharingOptionsAsyncFromEvent(contract);
    }

    /// <summary>
    /// Returns true when the event was applied or its type is not in this switch, and false when a
    /// check rejected it. Example: a Mission_Map_Delete whose stored map has a DateModified later
    /// than the contract's DateDeleted makes ResolveDeleteMapEvent return false, and so does this
    /// method.
    /// </summary>
    public override async Task<bool> ResolveEvent(BaseSynchronizationEvent currentEvent)
    {
        using var scope = synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession);
        if (currentEvent is not BaseMissionSynchronizationEvent missionEvent)
            return false;
        
        // Only the switch below decides the value this method returns.
        await base.ResolveEvent(currentEvent);
        switch (currentEvent.EventType)
        {
            // This case leaves by break, so the bool from HandleIntialCreateMapEvent is dropped.
            // The method then reaches the final return false, whether or not a map was created.
            case SynchronizationEventType.Mission_Map_IntialCreate:
                await HandleIntialCreateMapEvent(missionEvent);
                break;
            case SynchronizationEventType.Mission_Map_Create:
                return await HandleCreateMapEvent(missionEvent);
            case SynchronizationEventType.Mission_Map_Exit:
                return await HandleExitMapEvent(missionEvent);
            case SynchronizationEventType.Mission_Map_Request:
                return await ResolveMapRequest(missionEvent);
            case SynchronizationEventType.Mission_Map_ChangeName:
                return await ResolveEditNameMapEvent(missionEvent);
            case SynchronizationEventType.Mission_Map_Delete:
                return await ResolveDeleteMapEvent(missionEvent);
            case SynchronizationEventType.Mission_Map_Add_Element:
            case SynchronizationEventType.Mission_Map_Move_Element:
            case SynchronizationEventType.Mission_Map_Remove_Element:
            case SynchronizationEventType.Mission_Map_Update_Element:
            case SynchronizationEventType.Mission_Map_Add_Layer:
            case SynchronizationEventType.Mission_Map_Remove_Layer:
            case SynchronizationEventType.Mission_Map_Update_Layer:
            case SynchronizationEventType.Mission_Map_LinkedMap_Add:
            case SynchronizationEventType.Mission_Map_LinkedMap_Update:
            case SynchronizationEventType.Mission_Map_WeatherInfo:
            case SynchronizationEventType.Mission_Map_UpdateViewportParameters:
                return await ResolveAddMapEventEvent(currentEvent);
            case SynchronizationEventType.Mission_Map_Update_Organogram_Area_Marker:
                return await ResolveUpdateOrganogramAreaMarker(missionEvent);
            case SynchronizationEventType.Mission_Map_Delete_Organogram_Area_Marker:
                return await ResolveDeleteOrganogramAreaMarker(missionEvent);
            case SynchronizationEventType.Mission_Map_Create_Map_Marker:
                return await ResolveCreateMapMarker(missionEvent);
            case SynchronizationEventType.Mission_Map_Update_Map_Marker:
                return await ResolveUpdateMapMarker(missionEvent);
            case SynchronizationEventType.Mission_Map_Delete_Map_Marker:
                return await ResolveDeleteMapMarker(missionEvent);
            case SynchronizationEventType.Mission_Map_Update_Resource_Marker:
                return await ResolveUpdateResourceMarker(missionEvent);
            case SynchronizationEventType.Mission_Map_Delete_Resource_Marker:
                return await ResolveDeleteResourceMarker(missionEvent);
            case SynchronizationEventType.Mission_Map_Update_Damage_Marker:
                return await ResolveUpdateDamageMarker(missionEvent);
            case SynchronizationEventType.Mission_Map_Delete_Damage_Marker:
                return await ResolveDeleteDamageMarker(missionEvent);
            // PropertiesEdit also leaves by break, so it returns false after the sharing options
            // are updated.
            case SynchronizationEventType.Mission_Map_PropertiesEdit:
                await HandleMapPropertiesEdit(missionEvent);
                break;

            // Any event type not listed counts as resolved.
            default: return true;
        }

        return false;
    }
    
    /// <summary>
    /// Rebuilds a mission's map under a requested id. It acts only when the mission has exactly one
    /// map row and that row has no DeleteDate. A copy with Id set to destinationMapId then takes
    /// over the row's layers, elements, settings and events, and the old row is deleted. Example:
    /// mission M has one live map A and a request arrives for id B. The result is a map B named
    /// like A, with every loaded child of A pointing at B, and A renamed and deleted. With zero
    /// maps, two or more maps, or a single deleted map, nothing changes.
    /// </summary>
    private async Task HandleInvalidMapId(Guid missionId, Guid destinationMapId)
    {
        using (dataContextProvider.CreateSharedDataContextScope())
        {
            // The children are eager loaded so the loops below can repoint them without further
            // queries.
            var missionMaps = await mapRepository.GetMany(a => a.MissionId == missionId
            ).Include(a => a.MapLayers).Include(a => a.MapElements).Include(a => a.MapSettings).Include(a => a.MapEvents).ToListAsync();
            
            // Count covers every row GetMany returned. FirstOrDefault then needs a row with a null
            // DeleteDate; with exactly one row, that is either that row or nothing.
            if (missionMaps.Count is not 1 ||
                missionMaps.FirstOrDefault(a => a.DeleteDate == null) is not { } missionMap)
                return;

            // The copy takes the old map's creator, dates, viewport, weather, publication and
            // sharing fields and its MapType. MissionId comes from the parameter and Id from
            // destinationMapId. The child collections are not copied; the loops below move them.
            Map newMissionMap = new Map()
            {
                CreatorDepartmentId = missionMap.CreatorDepartmentId,
                CreatorUserId = missionMap.CreatorUserId,
                DateCreated = missionMap.DateCreated,
                DateModified = missionMap.DateModified,
                Id = destinationMapId,
                WeatherInfoJson = missionMap.WeatherInfoJson,
                WasProcessed = missionMap.WasProcessed,
                ViewportPropertiesJson = missionMap.ViewportPropertiesJson,
                StreamingMode = missionMap.StreamingMode,
                SiteId = missionMap.SiteId,
                PublicationToArcgisPortalItemName = missionMap.PublicationToArcgisPortalItemName,
                PublicationToArcgisPortalGroupsIds = missionMap.PublicationToArcgisPortalGroupsIds,
                Name = missionMap.Name,
                IsAccessibleInOtherDepartments = missionMap.IsAccessibleInOtherDepartments,
                IsPublicationToArcgisEnabled = missionMap.IsPublicationToArcgisEnabled,
                MissionId = missionId,
                MapType = missionMap.MapType,
            }; 

            // The old row gets a GUID suffix, so "Site plan" becomes "Site plan_" followed by a
            // new GUID. It then no longer shares its name with the copy while both rows exist.
            missionMap.Name = $"{missionMap.Name}_{Guid.NewGuid()}";

            // The old row is updated and the copy added before any child is repointed, so every
            // new MapId refers to a map already added to the context.
            await mapRepository.UpdateAsync(missionMap);
            await mapRepository.AddAsync(newMissionMap);

            // Each loop iterates a ToList copy, so changes to the navigation collection while
            // MapId is reassigned cannot disturb the enumeration.
            foreach (var mapLayer in missionMap.MapLayers.ToList())
            {
                mapLayer.MapId = newMissionMap.Id;
                await mapLayerRepository.UpdateAsync(mapLayer);
            }
            
            foreach (var mapElement in missionMap.MapElements.ToList())
            {
                mapElement.MapId = newMissionMap.Id;
                await mapElementRepository.UpdateAsync(mapElement);
            }

            foreach (var mapSetting in missionMap.MapSettings.ToList())
            {
                mapSetting.MapId = newMissionMap.Id;
                await mapSettingRepository.UpdateAsync(mapSetting);
            }

            foreach (var mapEvent in missionMap.MapEvents.ToList())
            {
                mapEvent.MapId = newMissionMap.Id;
                await mapEventRepository.UpdateAsync(mapEvent);
            }
            
            // Deletion comes last, after every loaded child has been moved to the copy.
            await mapRepository.DeleteAsync(missionMap);
        }
    }

    /// <summary>
    /// Requests editing of the contract's map. If no map has that id, HandleInvalidMapId first
    /// tries to rebuild the mission's map under it. Editing is requested in both cases, even when
    /// the rebuild made no change.
    /// </summary>
    private async Task HandleMapRequest(BaseSynchronizationEvent currentEvent)
    {
        if (currentEvent is not BaseMissionSynchronizationEvent missionEvent)
            return;
        
        var contract = JsonHelper.ToSpecifiedType<RequestMapForEditingSynchronizationContract>(missionEvent.Contract);
        
        // Existence is checked without a date here. ResolveMapRequest also requires the map to be
        // no newer than contract.DateModified, and it never rebuilds.
        if (await CheckMapExistence(contract.MapId))
        {
            await mapEditingFacade.RequestMapForEditingAsync(contract.MapId, contract.DateModified);
            return;
        }

        await HandleInvalidMapId(missionEvent.MissionId, contract.MapId);
        await mapEditingFacade.RequestMapForEditingAsync(contract.MapId, contract.DateModified);
    }

    /// <summary>
    /// Creates the map only for a Mission_Map_Create whose key is not yet a map and whose mission
    /// exists, then returns true; otherwise it returns false. The non-short-circuit &amp; makes
    /// both existence queries run whenever the event type matches. Key must have a value, since
    /// Key.Value throws when it is null.
    /// </summary>
    private async Task<bool> HandleCreateMapEvent(BaseMissionSynchronizationEvent missionEvent)
    {
        if ( missionEvent.EventType == SynchronizationEventType.Mission_Map_Create &&
             await CheckMapExistence(missionEvent.Key.Value) is false & 
             await CheckMissionExistence(missionEvent.MissionId))
        {
            var contract = JsonHelper.ToSpecifiedType<BaseSynchronizationCreateContract<CreateMapContract>>(missionEvent.Contract);
            // The event key is passed as the new map's id and the contract's DateCreated as its
            // creation date, with event emission on and the synchronization flag set.
            await mapFacade.CreateMapAsync(contract.Contract, shouldEmitEvent: true, isFromSynchronization: true, mapId: missionEvent.Key, dateCreated: contract.DateCreated);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Uses the same guards as HandleCreateMapEvent, but for Mission_Map_IntialCreate with an
    /// AddEditInitialMapContract. Only the inner contract reaches CreateMapAsync; the key and
    /// DateCreated are not passed.
    /// </summary>
    private async Task<bool> HandleIntialCreateMapEvent(BaseMissionSynchronizationEvent missionEvent)
    {
        if ( missionEvent.EventType == SynchronizationEventType.Mission_Map_IntialCreate &&
             await CheckMapExistence(missionEvent.Key.Value) is false & 
             await CheckMissionExistence(missionEvent.MissionId))
        {
            var contract = JsonHelper.ToSpecifiedType<BaseSynchronizationCreateContract<AddEditInitialMapContract>>(missionEvent.Contract);
            await mapFacade.CreateMapAsync(contract.Contract);
            return true;
        }

        return false;
    }

    private async Task<bool> HandleExitMapEvent(BaseMissionSynchronizationEvent missionEvent)
    {
        // The map exit event (emitted as Mission_Map_Exit by MapSynchronizationSubservice) always
        // enters this block; the former save/without-save variants are one event type now.
        if (missionEvent.EventType == SynchronizationEventType.Mission_Map_Exit)
        {
            // The map id comes from the contract's MapId and falls back to the event key when that
            // expression yields null.
            var id = (JsonHelper.ToSpecifiedType<SingleMapOperationSynchronizationContract>(missionEvent.Contract))?.MapId ?? missionEvent.Key.Value;
            var missionExists = await CheckMissionExistence(missionEvent.MissionId);
            var mapExists = await CheckMapExistence(id);
            
            // Both the mission and the map must exist, with no age check. ResolveEvent returns
            // this result directly, while HandleEvent ignores it.
            if (mapExists && missionExists)
            {
                await mapEditingFacade.ExitEditingAsync(id, sendNotication: true);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Dispatches the eleven map-edit types for ResolveEvent. The add variants defer to their
    /// Handle methods, and the others run their own checks. Any other type returns false.
    /// </summary>
    private async Task<bool> ResolveAddMapEventEvent(BaseSynchronizationEvent currentEvent)
    {
        if (currentEvent is not BaseMissionSynchronizationEvent missionEvent)
            return false;
        
        switch (currentEvent.EventType)
        {
            case SynchronizationEventType.Mission_Map_Add_Element:
                return await ResolveAddElement(missionEvent);
            case SynchronizationEventType.Mission_Map_Move_Element:
                return await ResolveMoveElement(missionEvent);
            case SynchronizationEventType.Mission_Map_Update_Element:
                return await ResolveUpdateElement(missionEvent);
            case SynchronizationEventType.Mission_Map_Remove_Element:
                return await ResolveDeleteElement(missionEvent);
            case SynchronizationEventType.Mission_Map_Add_Layer:
                return await ResolveAddLayer(missionEvent);
            case SynchronizationEventType.Mission_Map_Remove_Layer:
                return await ResolveRemoveLayer(missionEvent);
            case SynchronizationEventType.Mission_Map_Update_Layer:
                return await ResolveUpdateLayer(missionEvent);
            case SynchronizationEventType.Mission_Map_LinkedMap_Add:
                return await ResolveLinkedMapAdd(missionEvent);
            case SynchronizationEventType.Mission_Map_LinkedMap_Update:
                // LinkedMap_Update is routed to ResolveLinkedMapDelete.
                return await ResolveLinkedMapDelete(missionEvent);
            case SynchronizationEventType.Mission_Map_WeatherInfo:
                return await ResolveWeatherMapUpdate(missionEvent);
            case SynchronizationEventType.Mission_Map_UpdateViewportParameters:
                return await ResolveUpdateViewportParameters(missionEvent);
        }

        return false;
    }
    
    /// <summary>
    /// The map keyed by the event must exist with a DateModified no later than the contract's. The
    /// recorded event then takes the key as Id, and both DateCreated and DateModified take the
    /// contract's DateModified. Example: a map modified at 10:05 rejects a contract dated 10:00,
    /// but accepts and records one dated 10:10.
    /// </summary>
    private async Task<bool> ResolveUpdateViewportParameters(BaseMissionSynchronizationEvent missionEvent)
    {
        var contract = JsonHelper.ToSpecifiedType<BaseSynchronizationUpdateContract<MapEventContract>>(missionEvent.Contract);

        if (await CheckMapExistence(missionEvent.Key.Value, contract.DateModified))
        {
            MapEventContract mapEventContract = contract.Contract;
            mapEventContract.Id = missionEvent.Key;
            mapEventContract.DateCreated = contract.DateModified;
            mapEventContract.DateModified = contract.DateModified;

            await mapEventFacade.AddEventAsync(mapEventContract);
            return true;
        }

        return false;
    }
    
    /// <summary>
    /// Existence is checked against the event key, but the contract itself drives the name update.
    /// No age check is made and no result is reported.
    /// </summary>
    private async Task HandleEditNameMapEvent(BaseMissionSynchronizationEvent missionSynchronizationEvent)
    {
        var contract = JsonHelper.ToSpecifiedType<BaseSynchronizationUpdateContract<UpdateMapNamesContract>>(missionSynchronizationEvent.Contract);
        if (await CheckMapExistence(missionSynchronizationEvent.Key.Value))
        {
            await mapFacade.UpdateMapNamesAsync(contract.Contract, contract.DateModified);
        }
    }

    /// <summary>
    /// Deletes the map keyed by the event, using the contract's DateDeleted as the deletion time. A
    /// missing map is skipped silently.
    /// </summary>
    private async Task HandleDeleteMapEvent(BaseMissionSynchronizationEvent missionSynchronizationEvent)
    {
        var contract = JsonHelper.ToSpecifiedType<BaseSynchronizationDeleteContract>(missionSynchronizationEvent.Contract);
        if (await CheckMapExistence(missionSynchronizationEvent.Key.Value))
        {
            await mapFacade.DeleteMapAsync(missionSynchronizationEvent.Key.Value, contract.DateDeleted);
        }
    }

    /// <summary>
    /// Like HandleEditNameMapEvent, except that it rejects the event when the stored map was
    /// modified after contract.DateModified.
    /// </summary>
    private async Task<bool> ResolveEditNameMapEvent(BaseMissionSynchronizationEvent missionSynchronizationEvent)
    {
        var contract = JsonHelper.ToSpecifiedType<BaseSynchronizationUpdateContract<UpdateMapNamesContract>>(missionSynchronizationEvent.Contract);
        if (await CheckMapExistence(missionSynchronizationEvent.Key.Value, contract.DateModified))
        {
            await mapFacade.UpdateMapNamesAsync(contract.Contract, contract.DateModified);
            return true;
        }
        return false;
    }

    /// <summary>
    /// DateDeleted serves as the age bound: a map modified after the deletion time is kept, and
    /// false is returned.
    /// </summary>
    private async Task<bool> ResolveDeleteMapEvent(BaseMissionSynchronizationEvent missionEvent)
    {
        var contract = JsonHelper.ToSpecifiedType<BaseSynchronizationDeleteContract>(missionEvent.Contract);
        if (await CheckMapExistence(missionEvent.Key.Value, contract.DateDeleted))
        {
            await mapFacade.DeleteMapAsync(missionEvent.Key.Value, contract.DateDeleted);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Handle-side dispatch for the same eleven types. Any other type falls through and does
    /// nothing.
    /// </summary>
    private async Task HandleAddMapEventEvent(BaseMissionSynchronizationEvent missionEvent)
    {
        switch (missionEvent.EventType)
        {
            case SynchronizationEventType.Mission_Map_Add_Element:
                await HandleAddElementContract(missionEvent);
                break;
            case SynchronizationEventType.Mission_Map_Move_Element:
                await HandleMoveElementContract(missionEvent);
                break;
            case SynchronizationEventType.Mission_Map_Update_Element:
                await HandleUpdateElementContract(missionEvent);
                break;
            case SynchronizationEventType.Mission_Map_Remove_Element:
                await HandleRemoveElementContract(missionEvent);
                break;
            case SynchronizationEventType.Mission_Map_Add_Layer:
                await HandleAddLayerEvent(missionEvent);
                break;
            case SynchronizationEventType.Mission_Map_Remove_Layer:
                await HandleRemoveLayerEvent(missionEvent);
                break;
            case SynchronizationEventType.Mission_Map_Update_Layer:
                await HandleUpdateLayerEvent(missionEvent);
                break;
            case SynchronizationEventType.Mission_Map_LinkedMap_Add:
                await HandleLinkedMapAdd(missionEvent);
                break;
            case SynchronizationEventType.Mission_Map_LinkedMap_Update:
                await HandleLinkedMapUpdate(missionEvent);
                break;
            case SynchronizationEventType.Mission_Map_WeatherInfo:
                await HandleWeatherMapUpdate(missionEvent);
                break;
            case SynchronizationEventType.Mission_Map_UpdateViewportParameters:
                await HandleUpdateViewportParameters(missionEvent);
                break;
        }
    }
    
    /// <summary>
    /// The event key is looked up as a map id. Unlike the Resolve version, only DateModified is
    /// stamped, and DateCreated keeps whatever the contract carried.
    /// </summary>
    private async Task HandleUpdateViewportParameters(BaseMissionSynchronizationEvent missionEvent)
    {
        if (await CheckMapExistence(missionEvent.Key.Value))
        {
            var contract = JsonHelper.ToSpecifiedType<BaseSynchronizationUpdateContract<MapEventContract>>(missionEvent.Contract);

            MapEventContract mapEventContract = contract.Contract;
            mapEventContract.Id = missionEvent.Key;
            mapEventContract.DateModified = contract.DateModified;
            await mapEventFacade.AddEventAsync(mapEventContract);
        }
    }
    
    /// <summary>
    /// Records an element add only when no element has the key yet and the contract's map exists,
    /// so a repeated add event is dropped. Both dates come from the contract's DateCreated. The
    /// contract is deserialized only after the element check passes.
    /// </summary>
    private async Task HandleAddElementContract(BaseMissionSynchronizationEvent currentEvent)
    {
        if (await CheckElementExistence(currentEvent.Key.Value) is false)
        {
            var contract = JsonHelper.ToSpecifiedType<BaseSynchronizationCreateContract<MapElementEventContract>>(currentEvent.Contract);
            if (await CheckMapExistence(contract.Contract.MapId))
            {
                MapElementEventContract mapEventContract = contract.Contract;
                mapEventContract.Id = currentEvent.Key;
                mapEventContract.DateCreated = contract.DateCreated;
                mapEventContract.DateModified = contract.DateCreated;
                await mapEventFacade.AddEventAsync(mapEventContract);
            }
        }
    }

    /// <summary>
    /// The element (looked up by key) and its map must both exist. DateCreated and DateModified are
    /// then both set from the contract's DateModified before the event is recorded.
    /// </summary>
    private async Task HandleMoveElementContract(BaseMissionSynchronizationEvent currentEvent)
    {
        var contract = JsonHelper.ToSpecifiedType<BaseSynchronizationUpdateContract<MapElementEventContract>>(currentEvent.Contract);
        MapElementEventContract mapEventContract = contract.Contract;
        // && stops at a missing element, so the map query runs only when the element exists.
        bool exists = await CheckElementExistence(currentEvent.Key.Value) &&
                      await CheckMapExistence(mapEventContract.MapId);
        if (exists)
        {
            mapEventContract.Id = currentEvent.Key;
            mapEventContract.DateCreated = contract.DateModified;
            mapEventContract.DateModified = contract.DateModified;
            await mapEventFacade.AddEventAsync(mapEventContract);
        }
    }

    /// <summary>
    /// Same body as HandleMoveElementContract: the same guard and the same date stamping.
    /// </summary>
    private async Task HandleUpdateElementContract(BaseMissionSynchronizationEvent currentEvent)
    {
        var contract = JsonHelper.ToSpecifiedType<BaseSynchronizationUpdateContract<MapElementEventContract>>(currentEvent.Contract);
        MapElementEventContract mapEventContract = contract.Contract;
        bool exists = await CheckElementExistence(currentEvent.Key.Value) &&
                      await CheckMapExistence(mapEventContract.MapId);
        if (exists)
        {
            mapEventContract.Id = currentEvent.Key;
            mapEventContract.DateCreated = contract.DateModified;
            mapEventContract.DateModified = contract.DateModified;
            await mapEventFacade.AddEventAsync(mapEventContract);
        }
    }

    /// <summary>
    /// Same body as HandleMoveElementContract: a removal needs an existing element and map, and
    /// both dates take the contract's DateModified.
    /// </summary>
    private async Task HandleRemoveElementContract(BaseMissionSynchronizationEvent currentEvent)
    {
        var contract = JsonHelper.ToSpecifiedType<BaseSynchronizationUpdateContract<MapElementEventContract>>(currentEvent.Contract);
        MapElementEventContract mapEventContract = contract.Contract;
        bool exists = await CheckElementExistence(currentEvent.Key.Value) &&
                      await CheckMapExistence(mapEventContract.MapId);
        if (exists)
        {
            mapEventContract.Id = currentEvent.Key;
            mapEventContract.DateCreated = contract.DateModified;
            mapEventContract.DateModified = contract.DateModified;
            await mapEventFacade.AddEventAsync(mapEventContract);
        }
    }

    /// <summary>
    /// A layer add is dropped if a layer with the key already exists or the contract's map is
    /// missing. Both dates come from DateCreated.
    /// </summary>
    private async Task HandleAddLayerEvent(BaseMissionSynchronizationEvent currentEvent)
    {
        var contract = JsonHelper.ToSpecifiedType<BaseSynchronizationCreateContract<MapLayerEventContract>>(currentEvent.Contract);
        MapLayerEventContract mapEventContract = contract.Contract;

        bool exists = await CheckLayerExistence(currentEvent.Key.Value) is false &&
                      await CheckMapExistence(mapEventContract.MapId);

        if (exists)
        {
            mapEventContract.Id = currentEvent.Key;
            mapEventContract.DateCreated = contract.DateCreated;
            mapEventContract.DateModified = contract.DateCreated;
            await mapEventFacade.AddEventAsync(mapEventContract);
        }
    }

    /// <summary>
    /// Requires the layer and its map to exist. Only DateModified is stamped, so DateCreated keeps
    /// its contract value.
    /// </summary>
    private async Task HandleRemoveLayerEvent(BaseMissionSynchronizationEvent currentEvent)
    {
        var contract = JsonHelper.ToSpecifiedType<BaseSynchronizationUpdateContract<MapLayerEventContract>>(currentEvent.Contract);
        MapLayerEventContract mapEventContract = contract.Contract;

        bool exists = await CheckLayerExistence(currentEvent.Key.Value) &&
                      await CheckMapExistence(mapEventContract.MapId);

        if (exists)
        {
            mapEventContract.Id = currentEvent.Key;
            mapEventContract.DateModified = contract.DateModified;
            await mapEventFacade.AddEventAsync(mapEventContract);
        }
    }

    /// <summary>
    /// Base map layers skip the layer check, and the event key is not copied in that branch, so the
    /// contract's own Id is kept. Other layer types need an existing layer with the key and get the
    /// key as their Id.
    /// </summary>
    private async Task HandleUpdateLayerEvent(BaseMissionSynchronizationEvent currentEvent)
    {
        var contract = JsonHelper.ToSpecifiedType<BaseSynchronizationUpdateContract<MapLayerEventContract>>(currentEvent.Contract);
        if (await CheckMapExistence(contract.Contract.MapId))
        {
            if (contract.Contract.LayerType == MapLayerType.BaseMap)
            {
                MapLayerEventContract mapEventContract = contract.Contract;
                mapEventContract.DateModified = contract.DateModified;
                await mapEventFacade.AddEventAsync(mapEventContract);
            }
            else if (await CheckLayerExistence(currentEvent.Key.Value))
            {
                MapLayerEventContract mapEventContract = contract.Contract;
                mapEventContract.Id = currentEvent.Key;
                mapEventContract.DateModified = contract.DateModified;
                await mapEventFacade.AddEventAsync(mapEventContract);
            }
        }
    }

    /// <summary>
    /// Follows the same pattern as the layer add, guarded by CheckLinkedMapExistence: the event is
    /// dropped when a linked map with the key already exists.
    /// </summary>
    private async Task HandleLinkedMapAdd(BaseMissionSynchronizationEvent currentEvent)
    {
        var contract = JsonHelper.ToSpecifiedType<BaseSynchronizationCreateContract<MapLinkedMapEventContract>>(currentEvent.Contract);
        MapLinkedMapEventContract mapEventContract = contract.Contract;
        bool exists = await CheckLinkedMapExistence(currentEvent.Key.Value) is false &&
                      await CheckMapExistence(mapEventContract.MapId);
        if (exists)
        {
            mapEventContract.Id = currentEvent.Key;
            mapEventContract.DateCreated = contract.DateCreated;
            mapEventContract.DateModified = contract.DateCreated;
            await mapEventFacade.AddEventAsync(mapEventContract);
        }
    }

    /// <summary>
    /// Requires an existing linked map and map; only DateModified is stamped.
    /// </summary>
    private async Task HandleLinkedMapUpdate(BaseMissionSynchronizationEvent currentEvent)
    {
        var contract = JsonHelper.ToSpecifiedType<BaseSynchronizationUpdateContract<MapLinkedMapEventContract>>(currentEvent.Contract);
        MapLinkedMapEventContract mapEventContract = contract.Contract;
        bool exists = await CheckLinkedMapExistence(currentEvent.Key.Value) &&
                      await CheckMapExistence(mapEventContract.MapId);
        if (exists)
        {
            mapEventContract.Id = currentEvent.Key;
            mapEventContract.DateModified = contract.DateModified;
            await mapEventFacade.AddEventAsync(mapEventContract);
        }
    }

    /// <summary>
    /// The event key is itself treated as a map id here, so the check is against maps rather than a
    /// child entity.
    /// </summary>
    private async Task HandleWeatherMapUpdate(BaseMissionSynchronizationEvent currentEvent)
    {
        if (await CheckMapExistence(currentEvent.Key.Value))
        {
            var contract = JsonHelper.ToSpecifiedType<BaseSynchronizationUpdateContract<MapEventContract>>(currentEvent.Contract);
            MapEventContract mapEventContract = contract.Contract;
            mapEventContract.Id = currentEvent.Key;
            mapEventContract.DateModified = contract.DateModified;
            await mapEventFacade.AddEventAsync(mapEventContract);
        }
    }

    /// <summary>
    /// An unknown map, or one modified after contract.DateModified, yields false and no editing
    /// request.
    /// </summary>
    private async Task<bool> ResolveMapRequest(BaseSynchronizationEvent currentEvent)
    {
        if (currentEvent is not BaseMissionSynchronizationEvent missionEvent)
            return false;

        var contract = JsonHelper.ToSpecifiedType<RequestMapForEditingSynchronizationContract>(missionEvent.Contract);

        if (await CheckMapExistence(contract.MapId, contract.DateModified))
        {
            await mapEditingFacade.RequestMapForEditingAsync(contract.MapId, contract.DateModified);
            return true;
        }

        return false;
    }
    
    /// <summary>
    /// Always returns true, whether HandleAddElementContract recorded the element or skipped it.
    /// ResolveAddLayer and ResolveLinkedMapAdd behave the same way.
    /// </summary>
    private async Task<bool> ResolveAddElement(BaseMissionSynchronizationEvent currentEvent)
    {
        await HandleAddElementContract(currentEvent);
        return true;
    }

    /// <summary>
    /// The age check applies to the element row, and the map needs only to exist. Unlike the Handle
    /// path, DateCreated is left as the contract carried it.
    /// </summary>
    private async Task<bool> ResolveUpdateElement(BaseMissionSynchronizationEvent currentEvent)
    {
        var contract = JsonHelper.ToSpecifiedType<BaseSynchronizationUpdateContract<MapElementEventContract>>(currentEvent.Contract);
        bool exists = await CheckElementExistence(currentEvent.Key.Value, contract.DateModified) &&
                      await CheckMapExistence(contract.Contract.MapId);
        if (exists)
        {
            MapElementEventContract mapEventContract = contract.Contract;
            mapEventContract.Id = currentEvent.Key;
            mapEventContract.DateModified = contract.DateModified;
            await mapEventFacade.AddEventAsync(mapEventContract);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Works like ResolveUpdateElement: the element must be no newer than contract.DateModified,
    /// the map must exist, and only DateModified is stamped.
    /// </summary>
    private async Task<bool> ResolveMoveElement(BaseMissionSynchronizationEvent currentEvent)
    {
        var contract = JsonHelper.ToSpecifiedType<BaseSynchronizationUpdateContract<MapElementEventContract>>(currentEvent.Contract);
        bool exists = await CheckElementExistence(currentEvent.Key.Value, contract.DateModified) &&
                      await CheckMapExistence(contract.Contract.MapId);
        if (exists)
        {
            MapElementEventContract mapEventContract = contract.Contract;
            mapEventContract.Id = currentEvent.Key;
            mapEventContract.DateModified = contract.DateModified;
            await mapEventFacade.AddEventAsync(mapEventContract);
            return true;
        }

        return false;
    }

    /// <summary>
    /// No age check here: any existing element with the key passes. Both dates take
    /// contract.DateModified, as on the Handle path.
    /// </summary>
    private async Task<bool> ResolveDeleteElement(BaseMissionSynchronizationEvent currentEvent)
    {
        var contract = JsonHelper.ToSpecifiedType<BaseSynchronizationUpdateContract<MapElementEventContract>>(currentEvent.Contract);
        bool exists = await CheckElementExistence(currentEvent.Key.Value) &&
                      await CheckMapExistence(contract.Contract.MapId);
        if (exists)
        {
            MapElementEventContract mapEventContract = contract.Contract;
            mapEventContract.Id = currentEvent.Key;
            mapEventContract.DateCreated = contract.DateModified;
            mapEventContract.DateModified = contract.DateModified;
            await mapEventFacade.AddEventAsync(mapEventContract);
            return true;
        }

        return false;
    }

    private async Task<bool> ResolveAddLayer(BaseMissionSynchronizationEvent currentEvent)
    {
        await HandleAddLayerEvent(currentEvent);
        return true;
    }

    /// <summary>
    /// Checks the layer without a date, so an older removal still applies while the layer exists.
    /// Only DateModified is stamped.
    /// </summary>
    private async Task<bool> ResolveRemoveLayer(BaseMissionSynchronizationEvent currentEvent)
    {
        var contract = JsonHelper.ToSpecifiedType<BaseSynchronizationUpdateContract<MapLayerEventContract>>(currentEvent.Contract);
        bool exists = await CheckLayerExistence(currentEvent.Key.Value) &&
                      await CheckMapExistence(contract.Contract.MapId);
        if (exists)
        {
            MapLayerEventContract mapEventContract = contract.Contract;
            mapEventContract.Id = currentEvent.Key;
            mapEventContract.DateModified = contract.DateModified;
            await mapEventFacade.AddEventAsync(mapEventContract);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Accepts the event when the layer is no newer than contract.DateModified. Failing that, it
    /// accepts a base map layer contract whose map exists. Example: a base map update whose key
    /// matches no layer still passes if its MapId is a map. Unlike the Handle path, the event key
    /// is copied into Id in both cases.
    /// </summary>
    private async Task<bool> ResolveUpdateLayer(BaseMissionSynchronizationEvent currentEvent)
    {
        var contract = JsonHelper.ToSpecifiedType<BaseSynchronizationUpdateContract<MapLayerEventContract>>(currentEvent.Contract);
        
        bool exists = await CheckLayerExistence(currentEvent.Key.Value, contract.DateModified) ||
                      (contract.Contract.LayerType == MapLayerType.BaseMap &&
                       await CheckMapExistence(contract.Contract.MapId));
        
        if (exists)
        {
            MapLayerEventContract mapEventContract = contract.Contract;
            mapEventContract.Id = currentEvent.Key;
            mapEventContract.DateModified = contract.DateModified;
            await mapEventFacade.AddEventAsync(mapEventContract);
            return true;
        }
    
        return false;
    }

    private async Task<bool> ResolveLinkedMapAdd(BaseMissionSynchronizationEvent currentEvent)
    {
        await HandleLinkedMapAdd(currentEvent);
        return true;
    }

    /// <summary>
    /// Serves LinkedMap_Update under ResolveEvent. The linked map and map must exist, with no age
    /// check, and both dates are set from contract.DateModified.
    /// </summary>
    private async Task<bool> ResolveLinkedMapDelete(BaseMissionSynchronizationEvent currentEvent)
    {
        var contract = JsonHelper.ToSpecifiedType<BaseSynchronizationUpdateContract<MapLinkedMapEventContract>>(currentEvent.Contract);
        bool exists = await CheckLinkedMapExistence(currentEvent.Key.Value) &&
                      await CheckMapExistence(contract.Contract.MapId);
        if (exists)
        {
            MapLinkedMapEventContract mapEventContract = contract.Contract;
            mapEventContract.Id = currentEvent.Key;
            mapEventContract.DateCreated = contract.DateModified;
            mapEventContract.DateModified = contract.DateModified;
            await mapEventFacade.AddEventAsync(mapEventContract);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Makes an age check against the map keyed by the event. Both dates take
    /// contract.DateModified, whereas HandleWeatherMapUpdate sets only DateModified.
    /// </summary>
    private async Task<bool> ResolveWeatherMapUpdate(BaseMissionSynchronizationEvent currentEvent)
    {
        var contract = JsonHelper.ToSpecifiedType<BaseSynchronizationUpdateContract<MapEventContract>>(currentEvent.Contract);
        if (await CheckMapExistence(currentEvent.Key.Value, contract.DateModified))
        {
            MapEventContract mapEventContract = contract.Contract;
            mapEventContract.Id = currentEvent.Key;
            mapEventContract.DateCreated = contract.DateModified;
            mapEventContract.DateModified = contract.DateModified;
            await mapEventFacade.AddEventAsync(mapEventContract);
            return true;
        }

        return false;
    }
    
    /// <summary>
    /// Each marker Handle method checks the event key in one repository (organogram areas, map
    /// markers, resources or damages). It then passes the contract, the contract's date and false
    /// to mapObjectService.
    /// </summary>
    private async Task HandleUpdateOrganogramAreaMarker(BaseMissionSynchronizationEvent currentEvent)
    {
        var contract = JsonHelper.ToSpecifiedType<BaseSynchronizationUpdateContract<UpdateOrganogramAreaMarkerContract>>(currentEvent.Contract);
        if (await CheckOrganogramAreaExistence(currentEvent.Key.Value))
        {
            await mapObjectService.UpdateOrganogramAreaMarkerAsync(contract.Contract, contract.DateModified, false);
        }
    }
    
    /// <summary>
    /// The service receives the contract's MapId and EntityId, while the existence check uses the
    /// event key.
    /// </summary>
    private async Task HandleDeleteOrganogramAreaMarker(BaseMissionSynchronizationEvent currentEvent)
    {
        var contract = JsonHelper.ToSpecifiedType<BaseSynchronizationUpdateContract<DeleteMapObjectContract>>(currentEvent.Contract);
        if (await CheckOrganogramAreaExistence(currentEvent.Key.Value))
        {
            await mapObjectService.DeleteOrganogramAreaMarkerAsync(contract.Contract.MapId, contract.Contract.EntityId, contract.DateModified, false);
        }
    }
    
    /// <summary>
    /// Skipped when a map marker already has the key, so a replayed create does nothing.
    /// </summary>
    private async Task HandleCreateMapMarker(BaseMissionSynchronizationEvent currentEvent)
    {
        var contract = JsonHelper.ToSpecifiedType<BaseSynchronizationCreateContract<CreateMapMarkerContract>>(currentEvent.Contract);
        if (await CheckMapMarkerExistence(currentEvent.Key.Value) is false)
        {
            await mapObjectService.CreateMapMarkerAsync(contract.Contract, contract.DateCreated, false);
        }
    }
    
    private async Task HandleUpdateMapMarker(BaseMissionSynchronizationEvent currentEvent)
    {
        var contract = JsonHelper.ToSpecifiedType<BaseSynchronizationUpdateContract<UpdateMapMarkerContract>>(currentEvent.Contract);
        if (await CheckMapMarkerExistence(currentEvent.Key.Value))
        {
            await mapObjectService.UpdateMapMarkerAsync(contract.Contract, contract.DateModified, false);
        }
    }
    
    private async Task HandleDeleteMapMarker(BaseMissionSynchronizationEvent currentEvent)
    {
        var contract = JsonHelper.ToSpecifiedType<BaseSynchronizationUpdateContract<DeleteMapObjectContract>>(currentEvent.Contract);
        if (await CheckMapMarkerExistence(currentEvent.Key.Value))
        {
            await mapObjectService.DeleteMapMarkerAsync(contract.Contract.MapId, contract.Contract.EntityId, contract.DateModified, false);
        }
    }
    
    /// <summary>
    /// The event key is looked up among resources, not map markers, before the resource marker
    /// update goes to the service.
    /// </summary>
    private async Task HandleUpdateResourceMarker(BaseMissionSynchronizationEvent currentEvent)
    {
        var contract = JsonHelper.ToSpecifiedType<BaseSynchronizationUpdateContract<UpdateResourceMarkerContract>>(currentEvent.Contract);
        if (await CheckResourceExistence(currentEvent.Key.Value))
        {
            await mapObjectService.UpdateResourceMarkerAsync(contract.Contract, contract.DateModified, false);
        }
    }
    
    private async Task HandleDeleteResourceMarker(BaseMissionSynchronizationEvent currentEvent)
    {
        var contract = JsonHelper.ToSpecifiedType<BaseSynchronizationUpdateContract<DeleteMapObjectContract>>(currentEvent.Contract);
        if (await CheckResourceExistence(currentEvent.Key.Value))
        {
            await mapObjectService.DeleteResourceMarkerAsync(contract.Contract.MapId, contract.Contract.EntityId, contract.DateModified, false);
        }
    }
    
    /// <summary>
    /// The event key is looked up among damages before the damage marker update goes to the
    /// service.
    /// </summary>
    private async Task HandleUpdateDamageMarker(BaseMissionSynchronizationEvent currentEvent)
    {
        var contract = JsonHelper.ToSpecifiedType<BaseSynchronizationUpdateContract<UpdateDamageMarkerContract>>(currentEvent.Contract);
        if (await CheckDamageExistence(currentEvent.Key.Value))
        {
            await mapObjectService.UpdateDamageMarkerAsync(contract.Contract, contract.DateModified, false);
        }
    }
    
    private async Task HandleDeleteDamageMarker(BaseMissionSynchronizationEvent currentEvent)
    {
        var contract = JsonHelper.ToSpecifiedType<BaseSynchronizationUpdateContract<DeleteMapObjectContract>>(currentEvent.Contract);
        if (await CheckDamageExistence(currentEvent.Key.Value))
        {
            await mapObjectService.DeleteDamageMarkerAsync(contract.Contract.MapId, contract.Contract.EntityId, contract.DateModified, false);
        }
    }

    /// <summary>
    /// The marker Resolve methods mirror the Handle ones but pass contract.DateModified to the
    /// check. An area changed after the event is left alone, and false is returned.
    /// </summary>
    private async Task<bool> ResolveUpdateOrganogramAreaMarker(BaseMissionSynchronizationEvent currentEvent)
    {
        var contract = JsonHelper.ToSpecifiedType<BaseSynchronizationUpdateContract<UpdateOrganogramAreaMarkerContract>>(currentEvent.Contract);
        if (await CheckOrganogramAreaExistence(currentEvent.Key.Value, contract.DateModified))
        {
            await mapObjectService.UpdateOrganogramAreaMarkerAsync(contract.Contract, contract.DateModified, false);
            return true;
        }
        return false;
    }
    
    private async Task<bool> ResolveDeleteOrganogramAreaMarker(BaseMissionSynchronizationEvent currentEvent)
    {
        var contract = JsonHelper.ToSpecifiedType<BaseSynchronizationUpdateContract<DeleteMapObjectContract>>(currentEvent.Contract);
        if (await CheckOrganogramAreaExistence(currentEvent.Key.Value, contract.DateModified))
        {
            await mapObjectService.DeleteOrganogramAreaMarkerAsync(contract.Contract.MapId, contract.Contract.EntityId, contract.DateModified, false);
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// No date applies to a create; false here means a map marker with the key already exists.
    /// </summary>
    private async Task<bool> ResolveCreateMapMarker(BaseMissionSynchronizationEvent currentEvent)
    {
        var contract = JsonHelper.ToSpecifiedType<BaseSynchronizationCreateContract<CreateMapMarkerContract>>(currentEvent.Contract);
        if (await CheckMapMarkerExistence(currentEvent.Key.Value) is false)
        {
            await mapObjectService.CreateMapMarkerAsync(contract.Contract, contract.DateCreated, false);
            return true;
        }
        return false;
    }
    
    private async Task<bool> ResolveUpdateMapMarker(BaseMissionSynchronizationEvent currentEvent)
    {
        var contract = JsonHelper.ToSpecifiedType<BaseSynchronizationUpdateContract<UpdateMapMarkerContract>>(currentEvent.Contract);
        if (await CheckMapMarkerExistence(currentEvent.Key.Value, contract.DateModified))
        {
            await mapObjectService.UpdateMapMarkerAsync(contract.Contract, contract.DateModified, false);
            return true;
        }
        return false;
    }
    
    private async Task<bool> ResolveDeleteMapMarker(BaseMissionSynchronizationEvent currentEvent)
    {
        var contract = JsonHelper.ToSpecifiedType<BaseSynchronizationUpdateContract<DeleteMapObjectContract>>(currentEvent.Contract);
        if (await CheckMapMarkerExistence(currentEvent.Key.Value, contract.DateModified))
        {
            await mapObjectService.DeleteMapMarkerAsync(contract.Contract.MapId, contract.Contract.EntityId, contract.DateModified, false);
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// Applies the same age rule as the other marker updates, against the resource row.
    /// </summary>
    private async Task<bool> ResolveUpdateResourceMarker(BaseMissionSynchronizationEvent currentEvent)
    {
        var contract = JsonHelper.ToSpecifiedType<BaseSynchronizationUpdateContract<UpdateResourceMarkerContract>>(currentEvent.Contract);
        if (await CheckResourceExistence(currentEvent.Key.Value, contract.DateModified))
        {
            await mapObjectService.UpdateResourceMarkerAsync(contract.Contract, contract.DateModified, false);
            return true;
        }
        return false;
    }
    
    private async Task<bool> ResolveDeleteResourceMarker(BaseMissionSynchronizationEvent currentEvent)
    {
        var contract = JsonHelper.ToSpecifiedType<BaseSynchronizationUpdateContract<DeleteMapObjectContract>>(currentEvent.Contract);
        if (await CheckResourceExistence(currentEvent.Key.Value, contract.DateModified))
        {
            await mapObjectService.DeleteResourceMarkerAsync(contract.Contract.MapId, contract.Contract.EntityId, contract.DateModified, false);
            return true;
        }
        return false;
    }
    
    private async Task<bool> ResolveUpdateDamageMarker(BaseMissionSynchronizationEvent currentEvent)
    {
        var contract = JsonHelper.ToSpecifiedType<BaseSynchronizationUpdateContract<UpdateDamageMarkerContract>>(currentEvent.Contract);
        if (await CheckDamageExistence(currentEvent.Key.Value, contract.DateModified))
        {
            await mapObjectService.UpdateDamageMarkerAsync(contract.Contract, contract.DateModified, false);
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// The deletion is applied only if the damage row exists and was not modified after the
    /// contract's DateModified.
    /// </summary>
    private async Task<bool> ResolveDeleteDamageMarker(BaseMissionSynchronizationEvent currentEvent)
    {
        var contract = JsonHelper.ToSpecifiedType<BaseSynchronizationUpdateContract<DeleteMapObjectContract>>(currentEvent.Contract);
        if (await CheckDamageExistence(currentEvent.Key.Value, contract.DateModified))
        {
            await mapObjectService.DeleteDamageMarkerAsync(contract.Contract.MapId, contract.Contract.EntityId, contract.DateModified, false);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Builds one query on the given source, filtering to rows with the id and, optionally, to
    /// DateModified at or before the given date. It asks the database whether any row matches.
    /// Example: a stored DateModified of 10:05 checked with 10:00 gives false, and checked with
    /// 10:05 or later gives true. The SitedEntity constraint supplies Id and DateModified.
    /// </summary>
    private async Task<bool> CheckEntityExistence<T>(IQueryable<T> queryBase, Guid id, DateTime? dateModified = null) where T : SitedEntity
    {
        // The date filter applies only when a date was passed, so the Handle paths, which
        // pass none, apply a change whatever its age.
        var eventExist = await queryBase
            .Where(a => a.Id == id)
            .Where(x => !dateModified.HasValue || x.DateModified <= dateModified.Value)
            .AnyAsync();
            
        return eventExist ;
    }

    /// <summary>
    /// The helpers differ only in the repository whose GetAll query is checked. The helper a caller
    /// picks decides which table the id is looked up in.
    /// </summary>
    private async Task<bool> CheckDamageExistence(Guid id, DateTime? dateModified = null) => await CheckEntityExistence(damageRepository.GetAll(), id, dateModified);
    private async Task<bool> CheckOrganogramAreaExistence(Guid id, DateTime? dateModified = null) => await CheckEntityExistence(organogramAreaRepository.GetAll(), id, dateModified);
    private async Task<bool> CheckMapMarkerExistence(Guid id, DateTime? dateModified = null) => await CheckEntityExistence(mapMarkerRepository.GetAll(), id, dateModified);
    private async Task<bool> CheckResourceExistence(Guid id, DateTime? dateModified = null) => await CheckEntityExistence(resourceRepository.GetAll(), id, dateModified);
    /// <summary>
    /// Every caller in this class checks missions without a date.
    /// </summary>
    private async Task<bool> CheckMissionExistence(Guid id, DateTime? dateModified = null) => await CheckEntityExistence(missionsRepository.GetAll(), id, dateModified);
    private async Task<bool> CheckMapExistence(Guid id, DateTime? dateModified = null) => await CheckEntityExistence(mapRepository.GetAll(), id, dateModified);
    private async Task<bool> CheckElementExistence(Guid id, DateTime? dateModified = null) => await CheckEntityExistence(mapElementRepository.GetAll(), id, dateModified);
    private async Task<bool> CheckLayerExistence(Guid id, DateTime? dateModified = null) => await CheckEntityExistence(mapLayerRepository.GetAll(), id, dateModified);
    private async Task<bool> CheckLinkedMapExistence(Guid id, DateTime? dateModified = null) => await CheckEntityExistence(mapLinkedMapRepository.GetAll(), id, dateModified);
}
