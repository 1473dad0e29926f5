/*
 * Turns map changes into mission-level synchronization events and hands each one to the emitter
 * service. Every Publish method wraps its input in a synchronization contract, works out the
 * owning mission id, builds the event through GenerateMapEvent and then emits it. Create and
 * properties-edit take the mission id from their arguments. Request-for-editing, rename, delete
 * and exit instead load the map entity by id from the repository and use its MissionId, so each of
 * those costs one repository read before anything is emitted.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites.Maps;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Maps;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Contracts.Synchronization.Map;
using DomainServices.Interfaces.Maps;
using DomainServices.Interfaces.Synchronization;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Maps
{
    public class MapSynchronizationSubservice : IMapSynchronizationSubservice
    {
        private readonly IRepository<Map> mapsRepository;
        private readonly ISynchronizationEventEmitterService synchronizationEventEmitterService;

        public MapSynchronizationSubservice(
       ISynchronizationEventEmitterService synchronizationEventEmitterService,
         IRepository<Map> mapsRepository)
        {
            this.synchronizationEventEmitterService = synchronizationEventEmitterService;
            this.mapsRepository = mapsRepository;
        }

        /// <summary>
        /// MissionId!.Value reads the nullable directly, so a create contract with no MissionId
        /// throws InvalidOperationException before any event is built. The contract pairs the
        /// payload with dateCreated.
        /// </summary>
        public async Task PublishCreateMapEvent(CreateMapContract createMapContract, Guid mapId, DateTime dateCreated, Guid siteId)
        {
            var contract = new BaseSynchronizationCreateContract<CreateMapContract>(createMapContract, dateCreated);
            var currentEvent = GenerateMapEvent(SynchronizationEventType.Mission_Map_Create, contract, createMapContract.MissionId!.Value, mapId, siteId);
            await synchronizationEventEmitterService.EmitEvent(currentEvent);
        }

        /// <summary>
        /// Only the entity's MissionId is used here; the payload carries the map id, the
        /// write-access status and the date.
        /// </summary>
        public async Task PublishRequestMapForEditingEvent(MapWriteAccessStatus writeAccessStatus, Guid mapId, DateTime dateCreated, Guid siteId)
        {

            // we need missionId from db
            var mapEntity = await this.mapsRepository.GetSingleByIdAsync(mapId);
            var contract = new RequestMapForEditingSynchronizationContract(mapId, writeAccessStatus, dateCreated);
            var currentEvent = GenerateMapEvent(SynchronizationEventType.Mission_Map_Request, contract, mapEntity.MissionId, mapId, siteId);

            await this.synchronizationEventEmitterService.EmitEvent(currentEvent);
        }

        /// <summary>
        /// The map id comes from the contract itself via MapId!.Value, so a contract without MapId
        /// throws before emitting. The contract is sent as-is, with no date wrapper.
        /// </summary>
        public async Task PublishUpdateMapPropertiesEvent(UpdateMapSharingOptionsContract contract, Guid missionId, Guid siteId)
        {
            var currentEvent = GenerateMapEvent(SynchronizationEventType.Mission_Map_PropertiesEdit, contract, missionId, contract.MapId!.Value, siteId);

            await this.synchronizationEventEmitterService.EmitEvent(currentEvent);
        }

        /// <summary>
        /// The names payload is wrapped in an update contract stamped with dateModified before the
        /// map is loaded for its mission id.
        /// </summary>
        public async Task PublishEditNameMapEvent(UpdateMapNamesContract updateMapNamesContract, Guid mapId, DateTime dateModified, Guid siteId)
        {

            var contract = new BaseSynchronizationUpdateContract<UpdateMapNamesContract>(updateMapNamesContract, dateModified);

            var mapEntity = await this.mapsRepository.GetSingleByIdAsync(mapId);
            var currentEvent = GenerateMapEvent(SynchronizationEventType.Mission_Map_ChangeName, contract, mapEntity.MissionId, mapId, siteId);

            await this.synchronizationEventEmitterService.EmitEvent(currentEvent);
        }

        /// <summary>
        /// The map is read by id before the event is emitted. The delete contract carries only the
        /// deletion date, and the map id travels on the event itself.
        /// </summary>
        public async Task PublishDeleteMapAsyncEvent(Guid mapId, DateTime dateDeleted, Guid siteId)
        {
            var mapEntity = await this.mapsRepository.GetSingleByIdAsync(mapId);

            var contract = new BaseSynchronizationDeleteContract(dateDeleted);
            var currentEvent = GenerateMapEvent(SynchronizationEventType.Mission_Map_Delete, contract, mapEntity.MissionId, mapId, siteId);
            await this.synchronizationEventEmitterService.EmitEvent(currentEvent);
        }

        /// <summary>
        /// Every event built here uses the Mission_Maps category; only the event type and payload
        /// differ between callers. The contract is typed as object, so any payload shape is
        /// accepted.
        /// </summary>
        private static BaseMissionSynchronizationEvent GenerateMapEvent(SynchronizationEventType synchronizationEventType, object contract, Guid missionId, Guid mapId, Guid siteId)
        {
            return new BaseMissionSynchronizationEvent(
                synchronizationEventType,
                 SynchronizationEventCategory.Mission_Maps,
                missionId,
                contract,
                mapId,
                siteId);
        }

        /// <summary>
        /// The payload is a single-map contract holding only mapId; the mission id again comes from
        /// the loaded entity.
        /// </summary>
        public async Task PublishExitMapAsyncEvent(Guid mapId, DateTime dateCreated, Guid siteId)
        {
            var mapEntity = await mapsRepository.GetSingleByIdAsync(mapId);
            var contract = new SingleMapOperationSynchronizationContract(mapId);
            var currentEvent = GenerateMapEvent(SynchronizationEventType.Mission_Map_Exit, contract, mapEntity.MissionId, mapId, siteId);
            await synchronizationEventEmitterService.EmitEvent(currentEvent);
        }
    }
}
