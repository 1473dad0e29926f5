/*
 * Applies synchronized create, edit and delete events for resource stream URLs through the
 * resource stream service. HandleEvent and ResolveEvent each open a scope for the event's session
 * and let the base handler run first. They then pick one of three private helpers by event type,
 * so a live event and a later resolved event end in the same service call. Create and edit copy
 * the event key into the contract as its Id, while delete takes both of its ids from the contract
 * itself.
 */
using Common.Enums.EntityEnums;
using MiviZo.RestApi.Contracts.Resource;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Administration.Resources;
using DomainServices.Interfaces.Synchronization.Handlers;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Synchronization.Handlers
{
    public class ResourceStreamSynchronizationEventHandler : BaseEntitySynchronizationEventHandler<ResourceStreamUrl>, ISynchronizationEventHandler
    {
        /// <summary>
        /// Service that performs the actual add, update and delete of stream URLs; each helper
        /// below ends in exactly one call to it.
        /// </summary>
        private readonly IResourceStreamService resourceStreamService;
        /// <summary>
        /// Begins the per-session scope that wraps each HandleEvent and ResolveEvent call.
        /// </summary>
        private readonly ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider;

        public override SynchronizationEventCategory EventCategory => SynchronizationEventCategory.ResourceStreamUrl;

        public ResourceStreamSynchronizationEventHandler(IResourceStreamService resourceStreamService,
            IRepository<ResourceStreamUrl> resourceStreamUrlRepository,
            ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider) : base(resourceStreamUrlRepository)
        {
            this.resourceStreamService = resourceStreamService;
            this.synchronizationHandlerScopeProvider = synchronizationHandlerScopeProvider;
        }

        /// <summary>
        /// Event types outside the three stream URL cases fall through the switch, so nothing is
        /// done for them beyond the base handling.
        /// </summary>
        public override async Task HandleEvent(BaseSynchronizationEvent currentEvent)
        {
            // The scope is disposed only when the using block ends, after the awaited operation
            // finishes, so the whole operation runs inside it.
            using (synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession))
            {
                await base.HandleEvent(currentEvent);
                switch (currentEvent.EventType)
                {
                    #region Add Edit Delete Resource Url

                    case SynchronizationEventType.Resource_ResourceStreamUrl_Add:
                        await HandleSingleOperation<BaseSynchronizationCreateContract<ResourceStreamUrlAddEditRestApiContract>>(currentEvent,
                            async (contract) => { await HandleUrlCreate(currentEvent, contract); });
                        break;
                    case SynchronizationEventType.Resource_ResourceStreamUrl_Edit:
                        await HandleSingleOperation<BaseSynchronizationUpdateContract<ResourceStreamUrlAddEditRestApiContract>>(
                            currentEvent, async (contract) => { await HandleUrlEdit(currentEvent, contract); }, true);
                        break;
                    case SynchronizationEventType.Resource_ResourceStreamUrl_Delete:
                        await HandleSingleOperation<BaseSynchronizationDeleteGenericContract<ResourceStreamSynchronizationDeleteContract>>(
                            currentEvent, async (contract) => { await HandleUrlDelete(currentEvent, contract); }, true);
                        break;
                        #endregion
                }
            }
        }

        /// <summary>
        /// Returns the result of ResolveSingleOperation for the three stream URL types and false
        /// for any other type. Only the edit case supplies a selector for the contract's
        /// DateModified; create and delete pass null instead.
        /// </summary>
        public override async Task<bool> ResolveEvent(BaseSynchronizationEvent currentEvent)
        {
            using (synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession))
            {
                await base.ResolveEvent(currentEvent);
                return currentEvent.EventType switch
                {
                    SynchronizationEventType.Resource_ResourceStreamUrl_Add => await
                        ResolveSingleOperation<BaseSynchronizationCreateContract<ResourceStreamUrlAddEditRestApiContract>>(
                            currentEvent, null, async (contract) => { await HandleUrlCreate(currentEvent, contract); }),
                    SynchronizationEventType.Resource_ResourceStreamUrl_Edit => await
                        ResolveSingleOperation<BaseSynchronizationUpdateContract<ResourceStreamUrlAddEditRestApiContract>>(
                            currentEvent, baseSynchronizationUpdateContract => baseSynchronizationUpdateContract.DateModified,
                            (contract) => HandleUrlEdit(currentEvent, contract), true),
                    SynchronizationEventType.Resource_ResourceStreamUrl_Delete => await
                        ResolveSingleOperation<BaseSynchronizationDeleteGenericContract<ResourceStreamSynchronizationDeleteContract>>(
                            currentEvent, null, async (contract) => { await HandleUrlDelete(currentEvent, contract); }, true),

                    _ => false,
                };
            }
        }
    
        /// <summary>
        /// Overwrites the contract's Id with the event key so the new URL takes the id carried by
        /// the event, then adds it with the contract's DateCreated. The Key! assertion means the
        /// event is expected to carry a key.
        /// </summary>
        private async Task HandleUrlCreate(BaseSynchronizationEvent currentEvent, BaseSynchronizationCreateContract<ResourceStreamUrlAddEditRestApiContract> contract)
        {
            contract.Contract.Id = currentEvent.Key!.Value;
            await resourceStreamService.AddStreamUrl(contract.Contract, contract.DateCreated);
        }
        /// <summary>
        /// Makes the same Id overwrite as create, then updates the URL with the contract's
        /// DateModified.
        /// </summary>
        private async Task HandleUrlEdit(BaseSynchronizationEvent currentEvent, BaseSynchronizationUpdateContract<ResourceStreamUrlAddEditRestApiContract> contract)
        {
            contract.Contract.Id = currentEvent.Key!.Value;
            await resourceStreamService.UpdateStreamUrl(contract.Contract, contract.DateModified);
        }
        /// <summary>
        /// Ignores the event key and deletes by the ResourceId and ResourceStreamUrlId that the
        /// contract carries.
        /// </summary>
        private async Task HandleUrlDelete(BaseSynchronizationEvent currentEvent, BaseSynchronizationDeleteGenericContract<ResourceStreamSynchronizationDeleteContract> contract)
        {
            await resourceStreamService.DeleteStreamUrl(contract.Contract.ResourceId, contract.Contract.ResourceStreamUrlId);
        }
    }
}
