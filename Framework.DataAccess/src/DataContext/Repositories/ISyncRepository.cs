/*
 * Declares the blocking repository contract for entity type T, mirroring the async one: add,
 * update and delete methods, first, single and by-id lookups with optional error messages and
 * include paths, and query methods that hand back IQueryable.
 */
using Framework.DataAccess.Entities;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Framework.DataAccess.DataContext.Repositories;

public interface ISyncRepository<T> where T : class, IEntity
{
    Guid Add(T entity);
    IEnumerable<Guid> AddRange(IEnumerable<T> entities);

    void Update(T entity);
    void UpdateSingleProperty<TProperty>(T entity, Expression<Func<T, TProperty>> property);
    void UpdateRange(IEnumerable<T> entities);

    void Delete(T entity);
    void DeleteRange(IEnumerable<T> entities);

    T GetFirstOrDefault();
    T GetFirstOrDefault(Expression<Func<T, bool>> expression);
    T GetFirstOrDefault(Expression<Func<T, bool>> expression, params string[] includePropertyPaths);

    T GetSingleById(Guid id);
    T GetSingleById(Guid id, Func<Guid, string> errorMessageFactory);
    /// <summary>
    /// Because includePropertyPaths is params, a call with only an id resolves to
    /// GetSingleById(Guid), not this overload.
    /// </summary>
    T GetSingleById(Guid id, params string[] includePropertyPaths);
    T GetSingleById(Guid id, Func<Guid, string> errorMessageFactory, params string[] includePropertyPaths);

    T GetSingle(Expression<Func<T, bool>> expression);
    T GetSingle(Expression<Func<T, bool>> expression, string errorMessage);
    T GetSingle(Expression<Func<T, bool>> expression, IEnumerable<string> includePropertyPaths);
    T GetSingle(Expression<Func<T, bool>> expression, string errorMessage, IEnumerable<string> includePropertyPaths);

    /// <summary>
    /// Returning IQueryable lets callers add further query operators before the query is
    /// enumerated.
    /// </summary>
    IQueryable<T> GetMany(Expression<Func<T, bool>> expression);
    IQueryable<T> GetMany(Expression<Func<T, bool>> expression, params string[] includePropertyPaths);

    IQueryable<T> GetAll();
    IQueryable<T> GetAll(params string[] includePropertyPaths);

    /// <summary>
    /// The expression defaults to null, so Any() can be called with no filter.
    /// </summary>
    bool Any(Expression<Func<T, bool>> expression = null);
}
