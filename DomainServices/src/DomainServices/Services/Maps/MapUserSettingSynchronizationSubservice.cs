/*
 * Turns add, edit and delete operations on map user settings into synchronization events and hands
 * them to the emitter service. Each public method wraps its payload in a create, update or delete
 * contract. GenerateMapEvent then loads the owning map so the event can carry that map's MissionId
 * and SiteId, and only after that is the finished event emitted. All three events share the
 * Mission_MapUserSetting category and differ only in their event type.
 */
using System;
using System.Threading.Tasks;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites.Maps;
using DomainServices.Contracts.Maps.MapUserSettings;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Maps;
using DomainServices.Interfaces.Synchronization;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Maps
{
    public class MapUserSettingSynchronizationSubservice : IMapUserSettingSynchronizationSubservice
    {
        private readonly ISynchronizationEventEmitterService synchronizationEventEmitterService;
        private readonly IRepository<Map> mapRepository;

        public MapUserSettingSynchronizationSubservice(ISynchronizationEventEmitterService synchronizationEventEmitterService,
            IRepository<Map> mapRepository)
        {
            this.synchronizationEventEmitterService = synchronizationEventEmitterService;
            this.mapRepository = mapRepository;
        }

        /// <summary>
        /// The contract's Id is read through .Value, so it must be set before this call; a null Id
        /// throws InvalidOperationException before any map lookup or emit happens.
        /// </summary>
        public async Task PublishCreateMapUserSettingEvent(MapUserSettingContract addMapUserSettingContract, DateTime dateCreated)
        {
            var contract = new BaseSynchronizationCreateContract<MapUserSettingContract>(addMapUserSettingContract, dateCreated);
            var mapEvent =
                await GenerateMapEvent(SynchronizationEventType.Mission_Map_Add_Layer, contract, addMapUserSettingContract.MapId,
                    addMapUserSettingContract.Id.Value);

            await synchronizationEventEmitterService.EmitEvent(mapEvent);
        }

        public async Task PublishDeleteMapUserSettingEvent(Guid mapId, Guid mapUserSettingId)
        {
            // Unlike create and update, the delete contract is built from default rather than from
            // a date, so the removed setting is identified only through mapUserSettingId.
            var contract = new BaseSynchronizationDeleteContract(default);
            var mapEvent = await GenerateMapEvent(SynchronizationEventType.Mission_Map_Remove_Layer, contract, mapId, mapUserSettingId);

            await synchronizationEventEmitterService.EmitEvent(mapEvent);
        }

        public async Task PublishEditMapUserSettingEvent(UpdateMapUserSettingContract updateMapUserSettingContract, Guid mapId, DateTime dateModified)
        {
            var contract = new BaseSynchronizationUpdateContract<UpdateMapUserSettingContract>(updateMapUserSettingContract, dateModified);
            var mapEvent = await GenerateMapEvent(SynchronizationEventType.Mission_Map_Update_Layer, contract, mapId,
                updateMapUserSettingContract.Id);

            await synchronizationEventEmitterService.EmitEvent(mapEvent);
        }

        /// <summary>
        /// Shared by all three publishers; contract is typed as object so any of the wrapper
        /// contracts fits. The map is fetched by mapId on every call, and elementId becomes the
        /// element id of the event.
        /// </summary>
        private async Task<BaseMissionSynchronizationEvent> GenerateMapEvent(SynchronizationEventType eventType, object contract, Guid mapId, Guid elementId)
        {
            var map = await mapRepository.GetSingleByIdAsync(mapId);
            return new BaseMissionSynchronizationEvent(eventType, SynchronizationEventCategory.Mission_MapUserSetting, map.MissionId, contract,
                elementId, map.SiteId);
        }
    }
}
