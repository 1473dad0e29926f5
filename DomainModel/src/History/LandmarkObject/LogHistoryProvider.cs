/*
 * Routes saved entity changes to per-entity history writers. SaveHistory keeps added or modified
 * entries, maps each entry's type to a loggable-history value, and hands the entry to the provider
 * registered for that value. Entries go one at a time and are awaited in order.
 */
using Common.Attributes;
using DomainModel.Interfaces;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using System.Reflection;

namespace DomainModel.History.LandmarkObject
{
    public class LogHistoryProvider : ILogHistoryProvider
    {
        private readonly IEnumerable<ILogEntityHistoryProvider> historyProviders;

        public LogHistoryProvider(IEnumerable<ILogEntityHistoryProvider> historyProviders)
        {
            this.historyProviders = historyProviders;
        }

        public async Task SaveHistory(IEnumerable<EntityEntry> entityEntries, DbContext dbContext, Guid userId, Guid siteId,Guid? currentRoleId)
        {
            // One entry whose type has HistoryEntityAttribute skips logging for the whole batch,
            // unrelated entries included.
            if (entityEntries.Any(s => s.Entity.GetType().GetCustomAttributes(typeof(HistoryEntityAttribute)).Any()))
            {
                return;
            }            

            var newAndModifiedEntries = entityEntries.Where(e => e.State == EntityState.Added || e.State == EntityState.Modified).ToList();
            
            foreach (var entry in newAndModifiedEntries)
            {
                var entityType = entry.Entity.GetType();
                // Types that yield no value are not logged.
                var loggableHistoryEntity = LandmarkObjectLogHistoryAttributeHelper.GetLoggableHistoryEntity(entityType);

                if (newAndModifiedEntries.Any() && loggableHistoryEntity.HasValue)
                {
                    // If several providers share a value, only the first in injection order is
                    // used.
                    var provider = historyProviders
                        .FirstOrDefault(s => s.LoggableHistoryEntity == loggableHistoryEntity);
                    if(provider != null)
                    {
                        await provider.SaveEntityHistory(new[] { entry }, dbContext, userId, siteId, currentRoleId);
                    }
                }
            }
        }
    }
}
