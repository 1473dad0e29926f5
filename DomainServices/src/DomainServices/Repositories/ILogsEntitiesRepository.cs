using System.Linq.Expressions;

namespace DomainServices.Repositories;

/// <summary>
/// Repository for log entities.
/// </summary>
public interface ILogsEntitiesRepository<T>
    where T : class
{
    /// <summary>
    /// Gets all items from specific expressions.
    /// This method will also change the state of the items form Unchange to Detached - causing the entities WILL NOT BE TRACKED!
    /// </summary>
    /// <param name="expression">Lambda expression (e.g.: x => x.Id == Id).</param>
    /// <param name="includePropertyPaths">Next expression(s).</param>
    IQueryable<T> GetMany(Expression<Func<T, bool>> expression, params string[] includePropertyPaths);
    /// <summary>
    /// Removes the given entities in one call.
    /// </summary>
    Task DeleteRangeAsync(IEnumerable<T> entities);
}
