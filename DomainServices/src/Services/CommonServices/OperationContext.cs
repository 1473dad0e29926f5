/*
 * Holds snapshots of entities for one operation, so later code can compare current values with
 * earlier ones. One bag keeps the state of existing entities as first stored, looked up by Id; the
 * other keeps every inserted entity. Both bags store what ShallowCopy returns, and reads from the
 * inserted bag call ShallowCopy again on the way out.
 */
using DomainModel.Common.Entities.Interfaces;
using Framework.DataAccess.Entities;
using System.Collections.Concurrent;

namespace Services.CommonServices
{
    internal class OperationContext : IOperationContext
    {
        private ConcurrentBag<ICloneableEntity> initialStateOfAlreadyExistingEntities;

        private ConcurrentBag<ICloneableEntity> initalStateOfInsertedEntities;


        public OperationContext()
        {
            initialStateOfAlreadyExistingEntities = new ConcurrentBag<ICloneableEntity>();

            initalStateOfInsertedEntities = new ConcurrentBag<ICloneableEntity>();
        }


        public void StoreInitialStateOfAlreadyExistingEntity(ICloneableEntity entity)
        {
            // Only the first snapshot for each Id is kept, and later calls for the same Id are
            // ignored, so the stored state stays the earliest one.
            if (entity != null && !initialStateOfAlreadyExistingEntities.Any(e => e.Id == entity.Id))
            {
                initialStateOfAlreadyExistingEntities.Add(entity.ShallowCopy());
            }
        }

        public void StoreInitialStateOfAlreadyExistingEntity(IEnumerable<ICloneableEntity> entities)
        {
            if (entities is null) return;

            foreach (var entity in entities)
            {
                StoreInitialStateOfAlreadyExistingEntity(entity);
            }
        }

        public void StoreInitialStateOfInsertedEntity(ICloneableEntity entity)
        {
            if (entity != null)
            {
                // Inserted entities are not de-duplicated, so each call adds another entry.
                initalStateOfInsertedEntities.Add(entity.ShallowCopy());
            }
        }

        public ICloneableEntity GetInitialStateOfAlreadyExistingEntity(Guid id)
        {
            return initialStateOfAlreadyExistingEntities.FirstOrDefault(e => e.Id == id);
        }

        public List<T> GetInitialStateOfInsertedEntity<T>()
            where T : class
        {
            // Filters by runtime type, so T may be a base type or an interface. When nothing
            // matches, an empty list is returned, not null.
            return initalStateOfInsertedEntities.Where(e => e is T).Select(e => e.ShallowCopy() as T).ToList();
        }
    }
}
