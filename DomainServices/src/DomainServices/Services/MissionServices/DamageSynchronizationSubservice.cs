/*
 * Turns damage create, edit and delete operations into mission synchronization events and hands
 * each one to the injected emitter. Each public method wraps its payload in a synchronization
 * contract stamped with a timestamp. It then goes through one private builder that fixes the
 * category to Mission_Damage and attaches the mission id, damage key and site id. Create and edit
 * use the same create-contract wrapper and differ only in event type, while delete carries only
 * the deletion date.
 */
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Mission;
using DomainServices.Interfaces.Synchronization;
using System;
using System.Threading.Tasks;
using DomainServices.Contracts.Mission.Damages;

namespace DomainServices.Services.MissionServices
{
    public class DamageSynchronizationSubservice : IDamageSynchronizationSubservice
    {
        private readonly ISynchronizationEventEmitterService synchronizationEventEmitterService;

        public DamageSynchronizationSubservice(
            ISynchronizationEventEmitterService synchronizationEventEmitterService
        )
        {
            this.synchronizationEventEmitterService = synchronizationEventEmitterService;
        }

        /// <inheritdoc/>
        public async Task PublishCreateDamageEvent(AddDamageContract addDamageContract, Guid id, Guid missionId, DateTime dateCreated, Guid siteId)
        {
            var contract = new BaseSynchronizationCreateContract<AddDamageContract>(addDamageContract, dateCreated);
            var @event = PrepareDamageMissionEvent(SynchronizationEventType.Mission_Damage_Create, missionId, contract, id, siteId);
            await synchronizationEventEmitterService.EmitEvent(@event);
        }

        /// <inheritdoc/>
        public async Task PublishDeleteDamageEvent(Guid id, Guid missionId, DateTime dateDeleted, Guid siteId)
        {
            // A delete event carries no damage data, only the timestamp; receivers identify the
            // damage by the event key.
            var contract = new BaseSynchronizationDeleteContract(dateDeleted);
            var @event = PrepareDamageMissionEvent(SynchronizationEventType.Mission_Damage_Delete, missionId, contract, id, siteId);
            await synchronizationEventEmitterService.EmitEvent(@event);
        }

        /// <inheritdoc/>
        public async Task PublishEditDamageEvent(AddDamageContract addDamageContract, Guid id, Guid missionId, DateTime dateModified, Guid siteId)
        {
            // Edit reuses the create wrapper with the whole incoming contract, so receivers get
            // the complete new state stamped with the modification date.
            var contract = new BaseSynchronizationCreateContract<AddDamageContract>(addDamageContract, dateModified);
            var @event = PrepareDamageMissionEvent(SynchronizationEventType.Mission_Damage_Edit, missionId, contract, id, siteId);
            await synchronizationEventEmitterService.EmitEvent(@event);
        }


        /// <summary>
        /// The contract is typed as object so that create, edit and delete payloads can share this
        /// one builder; the key passed in is the damage id.
        /// </summary>
        private static BaseSynchronizationEvent PrepareDamageMissionEvent(SynchronizationEventType eventType, Guid missionId, object contract, Guid key, Guid siteId)
        {
            return new BaseMissionSynchronizationEvent(
                eventType,
                SynchronizationEventCategory.Mission_Damage,
                missionId,
                contract,
                key,
                siteId
            );
        }
    }
}
