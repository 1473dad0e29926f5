/*
 * Publishes synchronization events when a resource stream URL is added, edited or deleted. Each
 * public method wraps its input in a synchronization contract stamped with the date it is given.
 * It then builds an event through PrepareResourceEvent, keyed by the stream URL id and tagged with
 * the site id. It awaits the injected emitter to send it. Calls share no state beyond that
 * emitter, so they can be made in any order.
 */
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Resources;
using DomainServices.Interfaces.Synchronization;
using MiviZo.RestApi.Contracts.Resource;
using DomainServices.Contracts.Administration.Resources;

namespace DomainServices.Services.Resources
{
    public class ResourceStreamSynchronizationSubservice : IResourceStreamSynchronizationSubservice
    {
        /// <summary>
        /// Set once in the constructor, and every publish method sends its event through it.
        /// </summary>
        private readonly ISynchronizationEventEmitterService synchronizationEventEmitterService;

        public ResourceStreamSynchronizationSubservice(ISynchronizationEventEmitterService synchronizationEventEmitterService)
        {
            this.synchronizationEventEmitterService = synchronizationEventEmitterService;
        }

        public async Task PublishAddResourceStreamUrlEvent(ResourceStreamUrlAddEditRestApiContract addContract, Guid resourceStreamUrlId, DateTime dateCreated, Guid siteId)
        {
            var contract = new BaseSynchronizationCreateContract<ResourceStreamUrlAddEditRestApiContract>(addContract, dateCreated);
            await synchronizationEventEmitterService.EmitEvent(PrepareResourceEvent(SynchronizationEventType.Resource_ResourceStreamUrl_Add, contract, resourceStreamUrlId, siteId));
        }

        public async Task PublishEditResourceStreamUrlEvent(ResourceStreamUrlAddEditRestApiContract editContract, Guid resourceStreamUrlId, DateTime dateModified, Guid siteId)
        {
            var contract = new BaseSynchronizationCreateContract<ResourceStreamUrlAddEditRestApiContract>(editContract, dateModified);
            await synchronizationEventEmitterService.EmitEvent(PrepareResourceEvent(SynchronizationEventType.Resource_ResourceStreamUrl_Edit, contract, resourceStreamUrlId, siteId));
        }

        /// <summary>
        /// The delete payload carries both the stream URL id and its owning resource id. The event
        /// key is the stream URL id alone, matching the add and edit events.
        /// </summary>
        public async Task PublishDeleteResourceStreamUrlEvent(Guid resourceStreamUrlId, Guid resourceId, DateTime dateDeleted, Guid siteId)
        {
            var contract = new BaseSynchronizationDeleteGenericContract<ResourceStreamSynchronizationDeleteContract>(
                new ResourceStreamSynchronizationDeleteContract { ResourceStreamUrlId = resourceStreamUrlId, ResourceId = resourceId }, dateDeleted);
            await synchronizationEventEmitterService.EmitEvent(PrepareResourceEvent(SynchronizationEventType.Resource_ResourceStreamUrl_Delete, contract, resourceStreamUrlId, siteId));
        }

        /// <summary>
        /// Static because it reads no instance state. The category is fixed to ResourceStreamUrl,
        /// so all three events from this class share it. The contract is typed as object so any of
        /// the wrappers above can be passed.
        /// </summary>
        private static BaseSynchronizationEvent PrepareResourceEvent(SynchronizationEventType eventType, object contract, Guid key, Guid siteId)
        {
            return new BaseSynchronizationEvent(eventType: eventType,
                                                eventCategory: SynchronizationEventCategory.ResourceStreamUrl,
                                                contract: contract,
                                                key: key,
                                                siteId: siteId);
        }
    }
}
