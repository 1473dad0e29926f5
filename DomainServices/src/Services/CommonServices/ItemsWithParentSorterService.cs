/*
 * Orders items with parent links level by level, so every parent comes before its children: roots
 * first, then their direct children, then the next generation. For example, A (no parent), B
 * (parent A) and C (parent B), passed as [C, B, A], come back as [A, B, C].
 */
using Common;
using Common.Interfaces;
using Interfaces.CommonServices;

namespace Services.CommonServices
{
    public class ItemsWithParentSorterService<T> : IItemsWithParentSorterService<T> where T : IItemWithParent
    {
        public List<T> Sort(List<T> entities)
        {
            if (entities.IsNullOrEmpty()) return entities;

            // An item counts as a root when it has no parent or when its parent is not in the
            // list.
            var entitiesToProcess = entities
                .Where(x => x.ParentId is null || !entities.Any(p => p.Id == x.ParentId))
                .ToList();

            var entitiesSorted = new List<T>(entitiesToProcess);
            while (entitiesToProcess.Any())
            {
                var nextStageEntities = entities
                    .Where(x => entitiesToProcess.Any(p => p.Id == x.ParentId))
                    .ToList();

                entitiesSorted.AddRange(nextStageEntities);

                entitiesToProcess.Clear();
                entitiesToProcess.AddRange(nextStageEntities);
            }

            return entitiesSorted;
        }
    }
}
