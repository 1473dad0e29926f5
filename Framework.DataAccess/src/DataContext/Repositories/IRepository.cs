/*
 * Joins the sync and async repository contracts for one entity type T and adds raw SQL execution,
 * saving changes and checks of whether entities are referenced.
 */
using Framework.DataAccess.Entities;

using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Framework.DataAccess.DataContext.Repositories;

public interface IRepository<T> : ISyncRepository<T>, IAsyncRepository<T> where T : class, IEntity
{
    Task<int> ExecuteSqlRaw(FormattableString sql);
    Task SaveChangesAsync();
    Task<bool> IsEntityReferencedAsync(Guid id, params Type[] ignoreTypes);
    Task<Dictionary<Guid, bool>> AreEntitiesReferencedAsync(IEnumerable<Guid> ids, params Type[] ignoreTypes);
}
