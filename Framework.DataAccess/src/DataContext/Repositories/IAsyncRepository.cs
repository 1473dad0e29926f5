/*
 * Declares the awaitable repository contract for entity type T: adding, updating, deleting, first,
 * single and by-id lookups with optional include paths and error messages, an existence check and
 * truncation. Add methods return Guids, and the update family ranges from a whole entity down to
 * chosen properties.
 */
using Framework.DataAccess.Entities;

using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Framework.DataAccess.DataContext.Repositories;

public interface IAsyncRepository<T> where T : class, IEntity
{
    Task<Guid> AddAsync(T entity);
    Task<IEnumerable<Guid>> AddRangeAsync(IEnumerable<T> entities);
    Task UpdateAsync(T entity);
    /// <summary>
    /// The single-property form keeps the selector's type TProperty, while the specific-properties
    /// form takes a list of selectors typed as object so several properties can be passed together.
    /// </summary>
    Task UpdateSinglePropertyAsync<TProperty>(T entity, Expression<Func<T, TProperty>> property);
    Task UpdateSpecificPropertiesAsync(T entity, IEnumerable<Expression<Func<T, object>>> properties);
    Task UpdateRangeAsync(IEnumerable<T> entities);
    Task DeleteAsync(T entity);
    Task DeleteRangeAsync(IEnumerable<T> entities);

    Task<T> GetFirstOrDefaultAsync();
    Task<T> GetFirstOrDefaultAsync(Expression<Func<T, bool>> expression);
    Task<T> GetFirstOrDefaultAsync(Expression<Func<T, bool>> expression, params string[] includePropertyPaths);

    Task<T> GetSingleByIdAsync(Guid id);
    /// <summary>
    /// The factory is given the requested id and returns the message text, so the message can be
    /// built from that id.
    /// </summary>
    Task<T> GetSingleByIdAsync(Guid id, Func<Guid, string> errorMessageFactory);
    Task<T> GetSingleByIdAsync(Guid id, params string[] includePropertyPaths);
    Task<T> GetSingleByIdAsync(Guid id, Func<Guid, string> errorMessageFactory, params string[] includePropertyPaths);

    Task<T> GetSingleAsync(Expression<Func<T, bool>> expression);
    Task<T> GetSingleOrDefaultAsync(Expression<Func<T, bool>> expression);
    Task<T> GetSingleAsync(Expression<Func<T, bool>> expression, string errorMessage);
    Task<T> GetSingleAsync(Expression<Func<T, bool>> expression, IEnumerable<string> includePropertyPaths);
    /// <summary>
    /// Only this overload takes returnNullResult; it defaults to false, so calls through the
    /// shorter GetSingleAsync overloads never set it.
    /// </summary>
    Task<T> GetSingleAsync(Expression<Func<T, bool>> expression, string errorMessage, IEnumerable<string> includePropertyPaths, bool returnNullResult = false);

    /// <summary>
    /// The expression defaults to null, so AnyAsync() can be called without any filter.
    /// </summary>
    Task<bool> AnyAsync(Expression<Func<T, bool>> expression = null);

    Task TruncateAsync();
}
