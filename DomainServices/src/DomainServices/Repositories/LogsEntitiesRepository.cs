/*
 * Reads and deletes log entities through a LogEntitiesContext fetched from the injected provider
 * on each call, without the shared base repository. GetMany hands back a query that has not run
 * yet. DeleteRangeAsync removes the given entities and saves at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using DomainModel;
using Framework.DataAccess.DataContext;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Repositories
{
    public class LogsEntitiesRepository<TEntity> : ILogsEntitiesRepository<TEntity>
        where TEntity : class
    {
        private readonly IDataContextProvider<LogEntitiesContext> dataContextProvider;

        public LogsEntitiesRepository(IDataContextProvider<LogEntitiesContext> dataContextProvider)
        {
            this.dataContextProvider = dataContextProvider;
        }

        /// <summary>
        /// Include paths are added first and the filter last; nothing runs until the caller
        /// enumerates the result, so the context from the provider must still be usable then.
        /// </summary>
        public IQueryable<TEntity> GetMany(Expression<Func<TEntity, bool>> expression, params string[] includePropertyPaths)
        {
            LogEntitiesContext dbContext = dataContextProvider.Get();
            IQueryable<TEntity> query = dbContext.Set<TEntity>();
            foreach (string includePropertyPath in includePropertyPaths)
            {
                query = query.Include(includePropertyPath);
            }

            return query.Where(expression);
        }

        /// <summary>
        /// SaveChangesAsync commits every pending change tracked by this context, not only these
        /// removals, and it is still called when the sequence is empty.
        /// </summary>
        public async Task DeleteRangeAsync(IEnumerable<TEntity> entities)
        {
            LogEntitiesContext dbContext = dataContextProvider.Get();
            dbContext.Set<TEntity>().RemoveRange(entities);
            await dbContext.SaveChangesAsync();
        }
    }
}
