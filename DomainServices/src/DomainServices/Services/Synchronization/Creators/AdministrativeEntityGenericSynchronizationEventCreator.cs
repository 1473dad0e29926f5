/*
 * Turns stored entities of a sited type into create-style synchronization events, each carrying a
 * contract filled from one entity. CreateEvents builds a query through GetEntitiesQuery, which
 * uses include paths when any are given, and keeps only entities created after startDate when one
 * is passed. The query is loaded, the list goes through OnBeforePrepareEvents, and then
 * PrepareEvent runs for each entity, getting its contract from GetAddContract. Subclasses set
 * order, category and event type in the constructor and may override any of the protected steps.
 */
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Enums;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Synchronization.Creators;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Synchronization.Creators;

// This class should be used when entities does not require special editation from the point of view of devices.
public abstract class
    AdministrativeEntityGenericSynchronizationEventCreator<TEntity, AddContract> : ISynchronizationGlobalGenericEventCreator<TEntity, AddContract>
    where TEntity : SitedEntity
    where AddContract : class, IFillableFromEntity<TEntity>, new()
{
    private readonly IRepository<TEntity> repository;
    public SynchronizationEventCategory EventCategory { get; private set; }
    public SynchronizationEventType EventTypeWhenCreate { get; private set; }

    public int Order { get; private set; }
    public string[] GetEntitiesIncludePropertyPaths { get; private set; }

    public AdministrativeEntityGenericSynchronizationEventCreator(IRepository<TEntity> repository,
        SynchronizationCreatorOrderEnum order,
        SynchronizationEventCategory eventCategory,
        SynchronizationEventType eventTypeWhenCreate,
        string[] getEntitiesIncludePropertyPaths = null)
    {
        this.repository = repository;
        this.Order = (int)order;
        // Null and an empty array mean the same thing here: GetEntitiesQuery loads no related data
        // in either case.
        this.GetEntitiesIncludePropertyPaths = getEntitiesIncludePropertyPaths;
        this.EventCategory = eventCategory;
        this.EventTypeWhenCreate = eventTypeWhenCreate;
    }

    public async Task<List<BaseSynchronizationEvent>> CreateEvents(DateTime? startDate)
    {
        return await PrepareEvents(startDate);
    }

    private async Task<List<BaseSynchronizationEvent>> PrepareEvents(DateTime? startDate)
    {
        IQueryable<TEntity> query = this.GetEntitiesQuery();

        if (startDate != null)
        {
            // The comparison is strict, so an entity created exactly at startDate is left out; a
            // null startDate returns every entity.
            query = query.Where(e => e.DateCreated > startDate);
        }

        var rawEntities = await query.ToListAsync();
        // The hook runs on the loaded list before any events are made, so the order of the list it
        // returns is the order of the events.
        var entities = this.OnBeforePrepareEvents(rawEntities);
        var events = new List<BaseSynchronizationEvent>();
        foreach (var entity in entities)
        {
            // Events are built one at a time in list order, each awaiting its contract before the
            // next entity starts.
            var syncEvent = await this.PrepareEvent(entity);
            events.Add(syncEvent);
        }

        return events;
    }

    protected virtual async Task<BaseSynchronizationEvent> PrepareEvent(TEntity entity)
    {
        var addContract = await this.GetAddContract(entity);
        // The contract is stamped with the entity's DateCreated, not the current time.
        var contract = new BaseSynchronizationCreateContract<AddContract>(addContract, entity.DateCreated);
        var syncEvent = new BaseSynchronizationEvent(this.EventTypeWhenCreate, this.EventCategory, contract,
            entity.Id, entity.SiteId);
        return syncEvent;
    }

    protected virtual IQueryable<TEntity> GetEntitiesQuery()
    {
        if (this.GetEntitiesIncludePropertyPaths != null && this.GetEntitiesIncludePropertyPaths.Any())
        {
            return this.repository.GetAll(this.GetEntitiesIncludePropertyPaths);
        }

        return this.repository.GetAll();
    }

    protected virtual List<TEntity> OnBeforePrepareEvents(List<TEntity> entities) { return entities; }

    protected virtual Task<AddContract> GetAddContract(TEntity entity)
    {
        // The new() constraint allows an empty contract to be created here; FillFromEntity then
        // copies the entity's data into it.
        var addContract = new AddContract();
        addContract.FillFromEntity(entity);
        return Task.FromResult(addContract);
    }
}
