/*
 * Adds a history record only when it captures a real change, using state shared through
 * IOperationContext. A record equal to the entity's first-seen snapshot means nothing changed, and
 * a record equal to one already inserted in this operation would be a duplicate; either way
 * nothing is written. The snapshot must be stored in the context before this runs, or an unchanged
 * entity still gets a history row.
 */
using DomainModel.Common.Entities.Interfaces;
using Framework.DataAccess.DataContext.Repositories;
using Framework.DataAccess.Entities;
using Interfaces.CommonServices;

namespace Services.CommonServices
{
    internal class EntityHistoryService : IEntityHistoryService
    {
        private readonly IOperationContext operationContext;


        public EntityHistoryService(IOperationContext operationContext)
        {
            this.operationContext = operationContext;
        }


        public async Task AddHistoryIfNecessary<TEntity, TEntityHistory>(TEntity entity,
            TEntityHistory entityHistory,
            IRepository<TEntityHistory> entityHistoryRepository)
            where TEntity : IEntity, IEquatableEntity<TEntityHistory>
            where TEntityHistory : class, IEntity, IEquatableEntity<TEntityHistory>, ICloneableEntity
        {
            var initial = operationContext.GetInitialStateOfAlreadyExistingEntity(entity.Id);
            // When no snapshot exists for this Id, or it has another type, the method goes on to
            // the duplicate check instead of returning.
            if (initial is TEntity initialWithType && initialWithType.EqualsEntity(entityHistory))
            {
                return;
            }

            var addedEntities = operationContext.GetInitialStateOfInsertedEntity<TEntityHistory>();
            if (addedEntities != null && addedEntities.Any(h => h.EqualsEntity(entityHistory)))
            {
                return;
            }

            await entityHistoryRepository.AddAsync(entityHistory);
            // Recording the insert makes a later call with an equal record in the same operation
            // return at the check above, so one change writes one row.
            operationContext.StoreInitialStateOfInsertedEntity(entityHistory);
        }
    }
}
