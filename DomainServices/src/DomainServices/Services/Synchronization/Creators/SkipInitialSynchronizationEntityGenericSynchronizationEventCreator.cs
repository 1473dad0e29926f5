/*
 * Narrows the generic administrative creator to entities that carry a skip-initial-synchronization
 * flag. Flagged rows are dropped from the entity query. The constructor passes every setting
 * through to the base unchanged, and the include paths are optional.
 */
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using DomainModel.Entitites;
using DomainModel.Enums;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Administration.Common;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Synchronization.Creators;

public abstract class SkipInitialSynchronizationEntityGenericSynchronizationEventCreator<TEntity, AddContract> : AdministrativeEntityGenericSynchronizationEventCreator<TEntity, AddContract>
    where TEntity : SitedEntity, ISkipInitialSynchronizationEntity
    where AddContract : class, IFillableFromEntity<TEntity>, new()
{
    public SkipInitialSynchronizationEntityGenericSynchronizationEventCreator(IRepository<TEntity> repository, SynchronizationCreatorOrderEnum order, SynchronizationEventCategory eventCategory, SynchronizationEventType eventTypeWhenCreate, string[] getEntitiesIncludePropertyPaths = null) : base(repository, order, eventCategory, eventTypeWhenCreate, getEntitiesIncludePropertyPaths)
    {
    }

    protected override IQueryable<TEntity> GetEntitiesQuery()
    {
        // The filter is added after the base query is built, so flagged rows never reach event
        // preparation. A subclass that overrides this method again must call it to keep the
        // filter, as the user creator does.
        return base.GetEntitiesQuery().Where(x => !x.SkipInitialSynchronization);
    }
}
