/*
 * Saves site-scoped administrative entities through a repository and turns each add, edit or
 * delete into a synchronization event. Each event carries the category, an operation-specific
 * event type, the input contract with a timestamp, an entity key and a site id. Add, AddRange and
 * Update write to the repository first, then emit the event at once or hold it in an instance
 * queue when PublishImmediately is false. Held events stay there until PublishStoredEvents emits
 * them in order and clears the queue. The Publish methods skip the repository and emit directly,
 * taking the site id from the current session when none is given.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;
using Common;
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Contracts.Synchronization.Events;
using Interfaces.CommonServices;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Administration;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext.Repositories;
using SynchronizationEventCategory = Common.Enums.EntityEnums.SynchronizationEventCategory;
using SynchronizationEventType = Common.Enums.EntityEnums.SynchronizationEventType;

namespace DomainServices.Services.Synchronization.Administration
{
    public abstract class
        AdministrativeEntityBaseSynchronizationSubservice<TEntity, AddContract, EditContract, DeleteContract>
        : IAdministrativeEntitySynchronizationSubservice<TEntity, AddContract, EditContract, DeleteContract>
        where TEntity : SitedEntity
        where AddContract : class, IConvertableToEntity<TEntity>
        where EditContract : class, IConvertableToEntity<TEntity>, IFormInputContract
        where DeleteContract : class
    {
        private readonly IUserSessionManager userSessionManager;
        private readonly IRepository<TEntity> repository;
        private readonly ISynchronizationEventEmitterService synchronizationEventEmitterService;
        private readonly IEntityPropertiesSetterService entityPropertiesSetterService;

        /// <summary>
        /// Holds events from Add, AddRange and Update when the caller defers publishing. It lives
        /// as long as this instance and is drained only by PublishStoredEvents.
        /// </summary>
        private ConcurrentQueue<BaseSynchronizationEvent> eventsToPublish;
        
        /// <summary>
        /// PrepareEvent stamps this category on every event; the three event types below pick the
        /// type for the create, update and delete paths.
        /// </summary>
        public SynchronizationEventCategory EventCategory { get; set; }
        public SynchronizationEventType EventTypeWhenCreate { get; set; }
        public SynchronizationEventType EventTypeWhenUpdate { get; set; }
        public SynchronizationEventType EventTypeWhenDelete { get; set; }

        /// <summary>
        /// Subclasses supply the category and the three event types, so one base serves each entity
        /// kind.
        /// </summary>
        public AdministrativeEntityBaseSynchronizationSubservice(
            IUserSessionManager userSessionManager,
            IRepository<TEntity> repository,
            ISynchronizationEventEmitterService synchronizationEventEmitterService,
            IEntityPropertiesSetterService entityPropertiesSetterService,
            SynchronizationEventCategory eventCategory,
            SynchronizationEventType eventTypeWhenCreate,
            SynchronizationEventType eventTypeWhenUpdate,
            SynchronizationEventType eventTypeWhenDelete)
        {
            this.userSessionManager = userSessionManager;
            this.repository = repository;
            this.synchronizationEventEmitterService = synchronizationEventEmitterService;
            this.entityPropertiesSetterService = entityPropertiesSetterService;
            this.eventsToPublish = new ConcurrentQueue<BaseSynchronizationEvent>();

            EventCategory = eventCategory;
            EventTypeWhenCreate = eventTypeWhenCreate;
            EventTypeWhenUpdate = eventTypeWhenUpdate;
            EventTypeWhenDelete = eventTypeWhenDelete;
        }

        public async Task<TEntity> Add(
            AddContract contract,
            SynchronizationCreationParams syncParams)
        {
            // The contract builds a new entity, and the synchronization params from the caller are
            // applied to it before saving.
            var entity = contract.GetEntity();
            entity = entityPropertiesSetterService.ApplySynchronizationParams(
                entity,
                syncParams.SyncedEntityParams);

            // The event is built only after AddAsync returns, so it reads Id and DateCreated from
            // the entity after the write; if AddAsync throws, nothing is emitted or queued.
            await repository.AddAsync(entity);

            // On create, the site id comes from the authorized session, not from the entity.
            var createdEntitySiteId = await userSessionManager.GetCurrentSiteIdAuthorized();
            
            var synchronizationContract = new BaseSynchronizationCreateContract<AddContract>(contract, entity.DateCreated);
            var @event = PrepareEvent(EventTypeWhenCreate, synchronizationContract,
                entity.Id, createdEntitySiteId);

            // With PublishImmediately false, the event waits in the queue until
            // PublishStoredEvents is called.
            if (syncParams.PublishImmediately) await synchronizationEventEmitterService.EmitEvent(@event);
            else eventsToPublish.Enqueue(@event);

            return entity;
        }

        public async Task<IList<TEntity>> AddRange(
            List<AddContract> contracts,
            SynchronizationCreationParams syncParams)
        {
            var entities = new List<TEntity>();
            
            // Entities are built in the same order as the contracts, which the pairing loop below
            // relies on.
            foreach (var contract in contracts)
            {
                var entity = contract.GetEntity();
                entity = entityPropertiesSetterService.ApplySynchronizationParams(
                    entity,
                    syncParams.SyncedEntityParams);
                
                entities.Add(entity);
            }

            // All entities are saved in one call before any event is built, so a failed save
            // produces no events.
            await repository.AddRangeAsync(entities);

            var createdEntitySiteId = await userSessionManager.GetCurrentSiteIdAuthorized();

            foreach (var entity in entities)
            {
                // IndexOf finds each entity's position, and contracts[index] is the input it was
                // built from. For example, the third entity pairs with contracts[2].
                var index = entities.IndexOf(entity);
                var createContract =
                    new BaseSynchronizationCreateContract<AddContract>(contracts[index], entity.DateCreated);

                var @event = PrepareEvent(EventTypeWhenCreate, createContract,
                    entity.Id, createdEntitySiteId);
                
                // Each event is emitted or queued in input order, one per saved entity.
                if (syncParams.PublishImmediately) await synchronizationEventEmitterService.EmitEvent(@event);
                else eventsToPublish.Enqueue(@event);
            }

            return entities;
        }

        public async Task<TEntity> Update(
            EditContract contract,
            SynchronizationModificationParams syncParams)
        {
            // The edit contract must carry an Id; .Value throws if it is null. GetNotFoundMessage
            // is passed as a delegate so the repository can build the not-found text from the id.
            var entity = await repository.GetSingleByIdAsync(contract.Id!.Value, GetNotFoundMessage);
            // This overload takes the loaded entity, so the contract's values are applied to the
            // stored record rather than to a new object.
            TEntity entityToUpdate = contract.GetEntity(entity);
            entityToUpdate = entityPropertiesSetterService.ApplySynchronizationParams(
                entityToUpdate,
                syncParams.SyncedEntityParams);
            await repository.UpdateAsync(entityToUpdate);

            var updateContract = new BaseSynchronizationUpdateContract<EditContract>(contract,
                entityToUpdate.DateModified);
            
            // Unlike Add, the event takes the site id from the stored entity rather than from the
            // session.
            var @event = PrepareEvent(EventTypeWhenUpdate, updateContract,
                entityToUpdate.Id, entityToUpdate.SiteId);

            if (syncParams.PublishImmediately) await synchronizationEventEmitterService.EmitEvent(@event);
            else eventsToPublish.Enqueue(@event);

            return entityToUpdate;
        }

        public async Task PublishCustomUpdateEvent<T>(
            T contract,
            SynchronizationEventType eventType,
            DateTime dateModified,
            Guid? key = null,
            Guid? siteId = null)
            where T : class
        {
            // The session is queried only when the caller omits siteId.
            siteId ??= await userSessionManager.GetCurrentSiteIdAuthorized();

            var synchronizationContract = new BaseSynchronizationUpdateContract<T>(contract, dateModified);
            // With no key given, the event uses Guid.Empty as its key.
            var @event = PrepareEvent(eventType, synchronizationContract, key ?? Guid.Empty, siteId.Value);
            
            await synchronizationEventEmitterService.EmitEvent(@event);
        }

        /// <summary>
        /// Delete events always carry Guid.Empty as the key, so the targets must be identified by
        /// the contract itself. The event is emitted at once and never queued.
        /// </summary>
        public async Task PublishDeleteEvent(DeleteContract contract, DateTime dateDeleted, Guid? siteId = null)
        {
            siteId ??= await userSessionManager.GetCurrentSiteIdAuthorized();
            
            var synchronizationContract = new BaseSynchronizationDeleteGenericContract<DeleteContract>(contract, dateDeleted);
            var @event = PrepareEvent(EventTypeWhenDelete,
                synchronizationContract, Guid.Empty, siteId.Value);
            
            await synchronizationEventEmitterService.EmitEvent(@event);
        }

        public async Task PublishStoredEvents()
        {
            // Clear runs only after every emit succeeds. If one emit throws, the queue keeps all
            // its events.
            await EmitEvents(eventsToPublish);
            eventsToPublish.Clear();
        }

        /// <summary>
        /// This is protected so derived subservices can build events with this instance's category.
        /// </summary>
        protected BaseSynchronizationEvent PrepareEvent(SynchronizationEventType eventType, object contract, Guid key, Guid siteId)
        {
            return new BaseSynchronizationEvent(
                eventType,
                EventCategory,
                contract,
                key,
                siteId);
        }

        /// <summary>
        /// For an AlarmDetail entity this gives "AlarmDetail with id of &lt;id&gt; could not be
        /// found".
        /// </summary>
        private string GetNotFoundMessage(Guid id)
        {
            return $"{typeof(TEntity).Name} with id of {id} could not be found";
        }

        /// <summary>
        /// Emits a create event for an entity saved elsewhere, using the id and creation date the
        /// caller supplies and the session's site id.
        /// </summary>
        public async Task PublishAddEvent(AddContract contract, Guid id, DateTime dateCreated) {
            var createdEntitySiteId = await userSessionManager.GetCurrentSiteIdAuthorized();
            
            var synchronizationContract = new BaseSynchronizationCreateContract<AddContract>(contract, dateCreated);
            var @event = PrepareEvent(EventTypeWhenCreate, synchronizationContract,
                id, createdEntitySiteId);
            
            await synchronizationEventEmitterService.EmitEvent(@event);
        }

        /// <summary>
        /// Events are awaited one at a time, so they reach the emitter in enumeration order and a
        /// failure stops the remaining ones.
        /// </summary>
        public async Task EmitEvents(IEnumerable<BaseSynchronizationEvent> events)
        {
            foreach (var @event in events)
            {
                await synchronizationEventEmitterService.EmitEvent(@event);
            }
        }
    }
}
