/*
 * Turns changes to map objects (map markers, organogram area markers, resource markers and damage
 * markers) into mission synchronization events and emits them. Each public method wraps its input
 * in a synchronization envelope stamped with the given time: a create envelope for new map
 * markers, and an update envelope for everything else, deletions included. GenerateMapEvent then
 * loads the map by id to find its mission and site, and builds an event in the Mission_Maps
 * category. The event is handed to the emitter service. Every publish call does one map lookup
 * before it emits, and no state is kept between calls.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites.Maps;
using DomainServices.Contracts.MapObjects.MapMarkers;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Contracts.Synchronization.Map;
using DomainServices.Interfaces.Maps;
using DomainServices.Interfaces.Synchronization;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Maps;

public class MapObjectSynchronizationSubservice : IMapObjectSynchronizationSubservice
{
    /// <summary>
    /// Used only to resolve a map id into the mission and site ids that each event must carry.
    /// </summary>
    private readonly IRepository<Map> mapRepository;
    private readonly ISynchronizationEventEmitterService synchronizationEventEmitterService;

    public MapObjectSynchronizationSubservice(ISynchronizationEventEmitterService synchronizationEventEmitterService, IRepository<Map> mapRepository)
    {
        this.synchronizationEventEmitterService = synchronizationEventEmitterService;
        this.mapRepository = mapRepository;
    }

    /// <summary>
    /// Reads MissionId and SiteId straight off the returned map, so each caller depends on
    /// GetSingleByIdAsync yielding a map for mapId. The elementId becomes the event's element key,
    /// and the envelope is passed untyped as the event payload.
    /// </summary>
    private async Task<BaseMissionSynchronizationEvent> GenerateMapEvent(SynchronizationEventType eventType, object contract, Guid mapId, Guid elementId)
    {
        var map = await mapRepository.GetSingleByIdAsync(mapId);
        var missionId = map.MissionId;
        var siteId = map.SiteId;

        var mapEvent = new BaseMissionSynchronizationEvent(
            eventType,
            SynchronizationEventCategory.Mission_Maps,
            missionId,
            contract,
            elementId,
            siteId
        );

        return mapEvent;
    }

    public async Task PublishCreateMapMarker(
        Guid markerId,
        Guid mapId,
        CreateMapMarkerContract createMapMarkerContract,
        DateTime dateAdded
    )
    {
        // Only map-marker creation goes through a create envelope; dateAdded travels with the
        // payload as its timestamp.
        var createContract = new BaseSynchronizationCreateContract<CreateMapMarkerContract>(createMapMarkerContract, dateAdded);
        var mapEvent = await this.GenerateMapEvent(SynchronizationEventType.Mission_Map_Create_Map_Marker, createContract, mapId, markerId);
        await this.synchronizationEventEmitterService.EmitEvent(mapEvent);
    }

    public async Task PublishDeleteMapMarker(Guid mapId, Guid mapMarkerId, DateTime dateDeleted)
    {
        // A deletion is sent as an update envelope around DeleteMapObjectContract, which carries
        // both the deleted object's id and its map id, stamped with dateDeleted.
        var deleteContract = new DeleteMapObjectContract(mapMarkerId, mapId);
        var updateContract = new BaseSynchronizationUpdateContract<DeleteMapObjectContract>(deleteContract, dateDeleted);
        var mapEvent = await this.GenerateMapEvent(SynchronizationEventType.Mission_Map_Delete_Map_Marker, updateContract, mapId, mapMarkerId);
        await this.synchronizationEventEmitterService.EmitEvent(mapEvent);
    }

    public async Task PublishDeleteOrganogramAreaMarker(Guid mapId, Guid organogramAreaId, DateTime dateDeleted)
    {
        // Follows the same delete pattern as map markers; only the event type and the id passed as
        // the element key differ.
        var deleteContract = new DeleteMapObjectContract(organogramAreaId, mapId);
        var updateContract = new BaseSynchronizationUpdateContract<DeleteMapObjectContract>(deleteContract, dateDeleted);
        var mapEvent = await this.GenerateMapEvent(SynchronizationEventType.Mission_Map_Delete_Organogram_Area_Marker, updateContract, mapId, organogramAreaId);
        await this.synchronizationEventEmitterService.EmitEvent(mapEvent);
    }

    public async Task PublishDeleteResourceMarker(Guid mapId, Guid resourceId, DateTime dateDeleted)
    {
        // Here the resource id serves both as the deleted object's id inside the contract and as
        // the event's element key.
        var deleteContract = new DeleteMapObjectContract(resourceId, mapId);
        var updateContract = new BaseSynchronizationUpdateContract<DeleteMapObjectContract>(deleteContract, dateDeleted);
        var mapEvent = await this.GenerateMapEvent(SynchronizationEventType.Mission_Map_Delete_Resource_Marker, updateContract, mapId, resourceId);
        await this.synchronizationEventEmitterService.EmitEvent(mapEvent);
    }

    public async Task PublishUpdateMapMarker(
        Guid mapId,
        UpdateMapMarkerContract updateMapMarkerContract,
        DateTime dateModified)
    {
        var updateContract = new BaseSynchronizationUpdateContract<UpdateMapMarkerContract>(updateMapMarkerContract, dateModified);
        // MapMarkerId is nullable, and `!.Value` is evaluated before GenerateMapEvent runs. If the
        // id is null, the call throws InvalidOperationException before any map lookup or emit.
        var mapEvent = await this.GenerateMapEvent(SynchronizationEventType.Mission_Map_Update_Map_Marker, updateContract, mapId, updateMapMarkerContract.MapMarkerId!.Value);
        await synchronizationEventEmitterService.EmitEvent(mapEvent);
    }

    public async Task PublishUpdateOrganogramAreaMarker(
        Guid mapId,
        DomainServices.Contracts.MapObjects.OrganogramAreas.UpdateOrganogramAreaMarkerContract updateOrganogramAreaMarkerContract,
        DateTime dateModified)
    {
        // Whatever its local name says, this builds an update envelope around the organogram area
        // update contract. OrganogramAreaId must be set, or `.Value` throws before the map is
        // loaded.
        var deleteContract = new BaseSynchronizationUpdateContract<DomainServices.Contracts.MapObjects.OrganogramAreas.UpdateOrganogramAreaMarkerContract>(updateOrganogramAreaMarkerContract, dateModified);
        var mapEvent = await this.GenerateMapEvent(SynchronizationEventType.Mission_Map_Update_Organogram_Area_Marker, deleteContract, mapId, updateOrganogramAreaMarkerContract.OrganogramAreaId!.Value);
        await synchronizationEventEmitterService.EmitEvent(mapEvent);
    }

    public async Task PublishUpdateResourceMarker(
        Guid mapId,
        DomainServices.Contracts.MapObjects.Resources.UpdateResourceMarkerContract updateResourceMarkerContract,
        DateTime dateModified)
    {
        var deleteContract = new BaseSynchronizationUpdateContract<DomainServices.Contracts.MapObjects.Resources.UpdateResourceMarkerContract>(updateResourceMarkerContract, dateModified);
        // ResourceId must have a value; otherwise the call fails before any repository access.
        var mapEvent = await this.GenerateMapEvent(SynchronizationEventType.Mission_Map_Update_Resource_Marker, deleteContract, mapId, updateResourceMarkerContract.ResourceId!.Value);
        await synchronizationEventEmitterService.EmitEvent(mapEvent);
    }

    public async Task PublishUpdateDamageMarkerAsync(
        Guid mapId,
        DomainServices.Contracts.MapObjects.Damages.UpdateDamageMarkerContract contract,
        DateTime dateModified)
    {
        var deleteContract = new BaseSynchronizationUpdateContract<DomainServices.Contracts.MapObjects.Damages.UpdateDamageMarkerContract>(contract, dateModified);
        // DamageId must have a value, and it becomes the event's element key for this damage
        // update.
        var mapEvent = await this.GenerateMapEvent(SynchronizationEventType.Mission_Map_Update_Damage_Marker, deleteContract, mapId, contract.DamageId!.Value);
        await synchronizationEventEmitterService.EmitEvent(mapEvent);
    }

    public async Task PublishDeleteDamageMarkerAsync(
        Guid mapId,
        Guid damageId,
        DateTime dateDeleted)
    {
        // Damage deletion uses the same update envelope shape as the other marker deletions, with
        // the damage id as the element key.
        var deleteContract = new DeleteMapObjectContract(damageId, mapId);
        var updateContract = new BaseSynchronizationUpdateContract<DeleteMapObjectContract>(deleteContract, dateDeleted);
        var mapEvent = await this.GenerateMapEvent(SynchronizationEventType.Mission_Map_Delete_Damage_Marker, updateContract, mapId, damageId);
        await this.synchronizationEventEmitterService.EmitEvent(mapEvent);
    }
}
