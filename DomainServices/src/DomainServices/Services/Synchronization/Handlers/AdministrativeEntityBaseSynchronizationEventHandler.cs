/*
 * Applies replicated create, edit and bulk-delete events for one administrative entity type to
 * local storage. A derived handler supplies the category, the three event types it reacts to, a
 * repository and a service. HandleEvent and ResolveEvent open a scope for the event's session, run
 * the base handling, then route by event type to a private handler that decodes the payload and
 * calls the service. Create and edit check the repository first, so an existing entity is not
 * added again and a missing one is not edited.
 */
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Synchronization.Administration;
using DomainServices.Interfaces.Synchronization.Handlers;
using Common;
using Common.Enums.EntityEnums;
using Common.Logging;
using Framework.DataAccess.DataContext.Repositories;
using Framework.DataAccess.Entities;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Synchronization.Handlers;

public abstract partial class AdministrativeEntityBaseSynchronizationEventHandler<AddContract, EditContract, DeleteContract, Entity> : BaseSynchronizationEventHandler 
    where AddContract : class, IFormInputContract
    where EditContract : class, IFormInputContract
    where DeleteContract : class
    where Entity : class, IEntity
{
    /// <summary>
    /// Service that performs the actual add, edit and delete; the handler only decides whether to
    /// call it and with what payload.
    /// </summary>
    private readonly ISynchronizedAdministrativeEntityService<AddContract, EditContract, DeleteContract> _synchronizationAdministrativeEntityService;
    private readonly IRepository<Entity> _repository;
    private readonly SynchronizationEventCategory _eventCategory;
    protected readonly ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider;
    protected readonly ILogger logger;

    protected AdministrativeEntityBaseSynchronizationEventHandler(
        ILogger logger,
        ISynchronizedAdministrativeEntityService<AddContract, EditContract, DeleteContract> synchronizationAdministrativeEntityService,
        IRepository<Entity> repository,
        SynchronizationEventCategory eventCategory,
        SynchronizationEventType eventTypeWhenCreate,
        SynchronizationEventType eventTypeWhenUpdate,
        SynchronizationEventType eventTypeWhenDelete,
        ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider)
    {
        this.logger = logger;
        _synchronizationAdministrativeEntityService = synchronizationAdministrativeEntityService;
        _repository = repository;
        _eventCategory = eventCategory;
        EventTypeWhenCreate = eventTypeWhenCreate;
        EventTypeWhenUpdate = eventTypeWhenUpdate;
        EventTypeWhenDelete = eventTypeWhenDelete;
        this.synchronizationHandlerScopeProvider = synchronizationHandlerScopeProvider;
    }

    public override SynchronizationEventCategory EventCategory => _eventCategory;

    /// <summary>
    /// Dispatch compares the incoming event type with these three values. They are settable, so
    /// changing one after construction changes the routing, and an event matching none of them gets
    /// only the base handling.
    /// </summary>
    public SynchronizationEventType EventTypeWhenCreate { get; set; }
    public SynchronizationEventType EventTypeWhenUpdate { get; set; }
    public SynchronizationEventType EventTypeWhenDelete { get; set; }

    public override async Task HandleEvent(BaseSynchronizationEvent currentEvent)
    {
        // The scope covers both the base handling and the dispatched operation, and it is disposed
        // even when an exception escapes.
        using (synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession))
        {
            try
            {
                await base.HandleEvent(currentEvent);

                if (currentEvent.EventType == EventTypeWhenCreate)
                {
                    await HandleCreate(currentEvent);
                }
                else if (currentEvent.EventType == EventTypeWhenUpdate)
                {
                    await HandleEdit(currentEvent);
                }
                else if (currentEvent.EventType == EventTypeWhenDelete)
                {
                    await HandleDelete(currentEvent);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                throw;
            }
        }
    }

    /// <summary>
    /// Runs the same dispatch as HandleEvent but without the local error logging; it returns false
    /// whenever it completes, and exceptions go on to the caller.
    /// </summary>
    public override async Task<bool> ResolveEvent(BaseSynchronizationEvent currentEvent)
    {
        using (synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession))
        {
            await base.ResolveEvent(currentEvent);

            if (currentEvent.EventType == EventTypeWhenCreate)
            {
                await HandleCreate(currentEvent);
            }
            else if (currentEvent.EventType == EventTypeWhenUpdate)
            {
                await HandleEdit(currentEvent);
            }
            else if (currentEvent.EventType == EventTypeWhenDelete)
            {
                await HandleDelete(currentEvent);
            }

            return false;
        }
    }

    private async Task HandleCreate(BaseSynchronizationEvent currentEvent)
    {
        // Key must be present; the existence check turns a repeated create event into a no-op
        // instead of inserting a duplicate.
        var exists = await CheckIfEntityExists(currentEvent.Key!.Value);

        if (!exists)
        {
            var contract = currentEvent.Contract.ToSpecifiedType<BaseSynchronizationCreateContract<AddContract>>();
            // Overwrites any Id in the payload with the event key, so the local entity gets the
            // identity the event refers to and later edits and deletes find it.
            contract.Contract.Id = currentEvent.Key.Value;
            await _synchronizationAdministrativeEntityService.Add(contract.Contract, new SynchronizedEntityCreationParams(currentEvent.Key.Value, contract.DateCreated));
        }
    }

    private async Task HandleEdit(BaseSynchronizationEvent currentEvent)
    {
        var exists = await CheckIfEntityExists(currentEvent.Key!.Value);

        // An edit for an entity that is not present locally is silently skipped rather than
        // creating it.
        if (exists)
        {
            var contract = currentEvent.Contract.ToSpecifiedType<BaseSynchronizationUpdateContract<EditContract>>();
            contract.Contract.Id = currentEvent.Key.Value;
            await _synchronizationAdministrativeEntityService.Edit(contract.Contract, new SynchronizedEntityModificationParams(contract.DateModified));
        }
    }

    private async Task HandleDelete(BaseSynchronizationEvent currentEvent)
    {
        // Deletes are not checked against the repository; the payload and its deletion time go
        // straight to DeleteMany.
        var contract = currentEvent.Contract.ToSpecifiedType<BaseSynchronizationDeleteGenericContract<DeleteContract>>();
        await _synchronizationAdministrativeEntityService.DeleteMany(contract.Contract, contract.DateDeleted);
    }

    protected async Task<bool> CheckIfEntityExists(Guid id)
    {
        var exists = await _repository.GetMany(a => a.Id == id)
                             .AnyAsync();

        return exists;
    }

    /// <summary>
    /// Returns true only when every distinct non-null id matches a row. Example: ids {A, A, null,
    /// B} reduce to {A, B}; if only A exists the count is 1 against 2, giving false. An empty or
    /// all-null input gives 0 == 0, so true.
    /// </summary>
    protected async Task<bool> CheckIfEntitiesExists(IEnumerable<Guid?> ids)
    {
        // ids is now a deferred query, evaluated once inside the repository query and again by
        // Count().
        ids = ids.Where(x => x.HasValue).Distinct();
        var existsCount = await _repository.GetMany(a => ids.Contains(a.Id))
                             .CountAsync();

        return existsCount == ids.Count();
    }
}
