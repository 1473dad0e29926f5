/*
 * Turns mission check-list creations and edits into synchronization events: each public method
 * wraps the add/edit contract with a timestamp, builds a mission-category event keyed by the
 * check-list id and awaits the injected emitter to send it. The emitter is the only state kept.
 */
using System;
using System.Threading.Tasks;
using DomainServices.Contracts.Mission.CheckLists;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Mission;
using DomainServices.Interfaces.Synchronization;
using Common.Enums.EntityEnums;

namespace DomainServices.Services.MissionServices
{
    public class MissionCheckListSynchronizationSubservice : IMissionCheckListSynchronizationSubservice
    {
        private readonly ISynchronizationEventEmitterService synchronizationEventEmitterService;


        public MissionCheckListSynchronizationSubservice(ISynchronizationEventEmitterService synchronizationEventEmitterService)
        {
            this.synchronizationEventEmitterService = synchronizationEventEmitterService;
        }


        /// <summary>
        /// The creation date goes into the wrapper, so the event carries when the check list was
        /// made, and id becomes the event key.
        /// </summary>
        public async Task PublishCreateEvent(MissionCheckListAddEditContract addContract, Guid id, Guid missionId, DateTime dateCreated, Guid siteId)
        {
            var contract = new BaseSynchronizationCreateContract<MissionCheckListAddEditContract>(addContract, dateCreated);

            await synchronizationEventEmitterService.EmitEvent(
                PrepareMissionEvent(SynchronizationEventType.Mission_CheckList_Create, missionId, contract, id, siteId)
            );
        }

        /// <summary>
        /// Edits use the same create wrapper, stamped with dateModified and sent under the Edit
        /// event type.
        /// </summary>
        public async Task PublishEditEvent(MissionCheckListAddEditContract addContract, Guid id, Guid missionId, DateTime dateModified, Guid siteId)
        {
            var contract = new BaseSynchronizationCreateContract<MissionCheckListAddEditContract>(addContract, dateModified);

            await synchronizationEventEmitterService.EmitEvent(
                PrepareMissionEvent(SynchronizationEventType.Mission_CheckList_Edit, missionId, contract, id, siteId)
            );
        }


        /// <summary>
        /// Both publish methods build their events here, so each one gets the Mission category plus
        /// the mission and site ids.
        /// </summary>
        private static BaseSynchronizationEvent PrepareMissionEvent(SynchronizationEventType eventType, Guid missionId,
            object contract, Guid key, Guid siteId
        )
        {
            return new BaseMissionSynchronizationEvent(eventType, SynchronizationEventCategory.Mission, missionId, contract, key, siteId);
        }
    }
}
