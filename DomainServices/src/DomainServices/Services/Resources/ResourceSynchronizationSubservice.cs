/*
 * Publishes synchronization events for resources and for resources attached to missions. Each
 * method wraps its input in a timestamped synchronization contract and builds an event.
 * PrepareResourceEvent gives a resource-category event, and PrepareMissionResourceEvent gives a
 * mission-category event that also carries the mission id. The method then awaits the
 * synchronization emitter. The GPS position method differs for sources other than telemetry or
 * device: it routes the event to clients, sends it straight to a named exchange, and swallows any
 * failure. Creating a mission resource emits two events in sequence, the add and then a GPS
 * position event.
 */
using Common.Enums.EntityEnums;
using Contracts.Mission.Resources;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Contracts.Synchronization.Resources;
using DomainServices.Interfaces.Resources;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Interfaces.Synchronization.Internal.Events;
using DomainServices.Services.Synchronization.Helpers;
using MiviZo.RestApi.Contracts.Resource;

namespace DomainServices.Services.Resources
{
    public class ResourceSynchronizationSubservice : IResourceSynchronizationSubservice
    {
        /// <summary>
        /// Used only by the GPS position method, for sources other than telemetry or device, to
        /// assign clients to the event before it is sent.
        /// </summary>
        private ISynchronizationEventRouterService synchronizationEventRouterService;
        private ISynchronizationEventEmitterService synchronizationEventEmitterService;
        /// <summary>
        /// Lower-level emitter that takes an explicit exchange name and headers. It is used only in
        /// that same non-telemetry GPS path.
        /// </summary>
        private IEventEmitter eventEmitter;

        public ResourceSynchronizationSubservice(ISynchronizationEventRouterService synchronizationEventRouterService,
                                                 ISynchronizationEventEmitterService synchronizationEventEmitterService,
                                                 IEventEmitter eventEmitter)
        {
            this.synchronizationEventRouterService = synchronizationEventRouterService;
            this.synchronizationEventEmitterService = synchronizationEventEmitterService;
            this.eventEmitter = eventEmitter;
        }

        /// <summary>
        /// The only method here that uses the resource category rather than the mission category.
        /// Its event is keyed by the resource id.
        /// </summary>
        public async Task PublishChangeFMSResourceEvent(ChangeResourcesFMSContract fmsContract, Guid resourceId, Guid siteId, DateTime dateModified)
        {
            var contract = new BaseSynchronizationUpdateContract<ChangeResourcesFMSContract>(fmsContract, dateModified);
            await synchronizationEventEmitterService.EmitEvent(PrepareResourceEvent(SynchronizationEventType.Resource_ChangeFMSStatus, contract, resourceId, siteId));
        }

        /// <summary>
        /// skipSynchronizationHandlerScope reaches the emitter only for telemetry and device
        /// sources; the other path ignores it.
        /// </summary>
        public async Task PublishChangeResourceDevicePositionEvent(ChangeGPSPositionContract gpsContract, Guid missionId, Guid resourceId, Guid siteId, ResourceDataSourceEnum source, bool skipSynchronizationHandlerScope = false)
        {
            // Uses the position's own DateModified when it has one, otherwise the current UTC
            // time. So a position sent without a timestamp is stamped at publish time.
            var contract = new BaseSynchronizationUpdateContract<ChangeGPSPositionContract>(
                gpsContract,
                gpsContract.DateModified.HasValue ? gpsContract.DateModified.Value : DateTime.UtcNow
            );

            var resourceEvent = PrepareMissionResourceEvent(SynchronizationEventType.Mission_Resource_ChangeGPSPosition,
                missionId,
                contract,
                resourceId,
                siteId);


            // Telemetry and device sources share the standard emit, and every other enum value
            // falls to the default branch.
            switch (source)
            {
                case ResourceDataSourceEnum.Telemetry:
                case ResourceDataSourceEnum.Device:
                    {
                        await synchronizationEventEmitterService.EmitEvent(resourceEvent, skipSynchronizationHandlerScope);
                        break;
                    }
                default:
                    {
                        // Any exception from routing or sending is caught and dropped. On this
                        // path a caller never sees a failure, even when the event was not
                        // delivered.
                        try
                        {
                            // Routing runs on the event first. The same event object, together
                            // with its Headers, is then handed to the emitter.
                            await synchronizationEventRouterService.AssignClients(resourceEvent);

                            // Sends to the exchange named by SynchronizationNamingHelper rather
                            // than through the synchronization emitter used by the other branch.
                            await eventEmitter.EmitEvent(resourceEvent, SynchronizationNamingHelper.GetApiResourceUpdateExchangeName(), false, true, true, resourceEvent.Headers);
                        }
                        catch
                        {
                            // exceptions are ignored
                        }

                        break;
                    }
            }
        }

        public async Task PublishChangeMissionStatusWithoutSendingDisaptchNoteEvent(ChangeResourcesMissionStatusContract changeMissionStatusContract, Guid resourceId, Guid missionId, Guid siteId, DateTime dateModified)
        {
            var contract = new BaseSynchronizationUpdateContract<ChangeResourcesMissionStatusContract>(changeMissionStatusContract, dateModified);
            await synchronizationEventEmitterService.EmitEvent(PrepareMissionResourceEvent(SynchronizationEventType.Mission_Resource_ChangeMissionStatusWithoutSendingDisaptchNote, missionId, contract, resourceId, siteId));
        }

        public async Task PublishCreateMissionResourceEvent(AddResourceInputContract addEditResourceInputContract,
                                                            BaseSynchronizationDependentItemCreateContract resource,
                                                            BaseSynchronizationDependentItemCreateContract missionResource,
                                                            Guid missionId,
                                                            Guid siteId)
        {
            var contract = new AddMissionResourceSynchronizationContract
            {
                ResourceContract = addEditResourceInputContract,
                Resource = resource,
                MissionResource = missionResource
            };

            // The add event is keyed by the mission resource id. Its payload bundles the input
            // contract with both dependent item contracts.
            await synchronizationEventEmitterService.EmitEvent(PrepareMissionResourceEvent(SynchronizationEventType.Mission_Resource_Add, missionId, contract, missionResource.Id, siteId));

            // we need to add GPS position event for the resource
            var gpscontract = new BaseSynchronizationUpdateContract<GetGPSPositionContract>(
                new GetGPSPositionContract
                {
                    ResourceId = resource.Id,
                    MissionId = missionId,
                    SiteId = siteId
                },
                dateModified: DateTime.UtcNow
            );
            // This follow-up carries only the resource, mission and site ids and is stamped with
            // the current UTC time. Like the add event, it is keyed by the mission resource id. It
            // is emitted only after the add event's emit has completed.
            await synchronizationEventEmitterService.EmitEvent(PrepareMissionResourceEvent(SynchronizationEventType.Mission_Resource_ChangeGPSPosition, missionId, gpscontract, missionResource.Id, siteId));
        }

        public async Task PublishDeleteMissionResourceEvent(Guid resourceId, Guid missionId, Guid siteId, DateTime dateDeleted)
        {
            var contract = new BaseSynchronizationDeleteContract(dateDeleted);
            await synchronizationEventEmitterService.EmitEvent(PrepareMissionResourceEvent(SynchronizationEventType.Mission_Resource_Delete, missionId, contract, resourceId, siteId));
        }

        public async Task PublishEditMissionResourceEvent(EditResourceInputContract addEditResourceInputContract, Guid resourceId, Guid missionId, Guid siteId, DateTime dateModified)
        {
            var contract = new BaseSynchronizationUpdateContract<EditResourceInputContract>(addEditResourceInputContract, dateModified);
            await synchronizationEventEmitterService.EmitEvent(PrepareMissionResourceEvent(SynchronizationEventType.Mission_Resource_Edit, missionId, contract, resourceId, siteId));
        }

        /// <summary>
        /// groupLeaderMissionResourceId may be null and is passed into the contract as given.
        /// </summary>
        public async Task PublishExpandGroupResourceEvent(ExpandGroupContract expandGroupContract, Guid? groupLeaderMissionResourceId, Guid resourceId, Guid missionId, Guid siteId, DateTime dateModified)
        {
            var contract = new ExpandResourceSynchronizationContract(expandGroupContract, groupLeaderMissionResourceId, dateModified);

            await synchronizationEventEmitterService.EmitEvent(PrepareMissionResourceEvent(SynchronizationEventType.Mission_Resource_Expand, missionId, contract, resourceId, siteId));
        }

        /// <summary>
        /// The contract receives both the resource id and the mission resource id, but the event is
        /// keyed by the resource id.
        /// </summary>
        public async Task PublishGroupResourceEvent(GroupResourceContract groupResourceContract, Guid resourceId, Guid missionResourceId, Guid missionId, Guid siteId, DateTime dateCreated)
        {
            var contract = new GroupResourceSynchronizationContract(groupResourceContract, resourceId, missionResourceId, dateCreated);
            await synchronizationEventEmitterService.EmitEvent(PrepareMissionResourceEvent(SynchronizationEventType.Mission_Resource_Group, missionId, contract, resourceId, siteId));
        }

        /// <summary>
        /// The payload here is the resource id itself, boxed as object, so no separate contract
        /// type is needed.
        /// </summary>
        public async Task PublishResetMissionTimeEvent(Guid resourceId, Guid missionId, Guid siteId, DateTime dateModified)
        {
            var contract = new BaseSynchronizationUpdateContract<object>(resourceId, dateModified);
            await synchronizationEventEmitterService.EmitEvent(PrepareMissionResourceEvent(SynchronizationEventType.Mission_Resource_ResetMissionTime, missionId, contract, resourceId, siteId));
        }

        /// <summary>
        /// Ungroup is sent with a delete contract stamped with the modified date. It is keyed by
        /// the mission resource id, not a resource id.
        /// </summary>
        public async Task PublishUnGroupResourceEvent(Guid missionResourceId, Guid missionId, Guid siteId, DateTime dateModified)
        {
            var contract = new BaseSynchronizationDeleteContract(dateModified);
            await synchronizationEventEmitterService.EmitEvent(PrepareMissionResourceEvent(SynchronizationEventType.Mission_Resource_UnGroup, missionId, contract, missionResourceId, siteId));
        }

        /// <summary>
        /// Category is fixed to Resource, and no mission id is attached.
        /// </summary>
        private BaseSynchronizationEvent PrepareResourceEvent(SynchronizationEventType eventType, object contract, Guid key, Guid siteId)
        {
            return new BaseSynchronizationEvent(eventType: eventType,
                                                eventCategory: SynchronizationEventCategory.Resource,
                                                contract: contract,
                                                key: key,
                                                siteId: siteId);
        }

        /// <summary>
        /// Returns a BaseMissionSynchronizationEvent typed as the base event, so both helpers can
        /// feed the same EmitEvent calls. The category is always Mission, and the mission id
        /// travels with the event alongside the key.
        /// </summary>
        private BaseSynchronizationEvent PrepareMissionResourceEvent(SynchronizationEventType eventType, Guid missionId, object contract, Guid key, Guid siteId)
        {
            return new BaseMissionSynchronizationEvent(
                eventType: eventType,
                eventCategory: SynchronizationEventCategory.Mission,
                missionId: missionId,
                contract: contract,
                key: key,
                siteId: siteId
                );
        }
    }
}
