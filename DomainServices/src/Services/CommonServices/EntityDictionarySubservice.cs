/*
 * Reads value lists from one entity repository as ValueItemContract or
 * IdentifiableValueItemContract items. Each method rejects a null selector and treats a null
 * filter as matching every entity. Selector and filter stay expression trees on the queryable, so
 * the provider can translate them. Each query then runs at once through ToList.
 */
using DomainServices.Contracts.Common;

using Framework.DataAccess.DataContext.Repositories;
using Framework.DataAccess.Entities;
using System.Linq.Expressions;
using Interfaces.CommonServices;

namespace Services.CommonServices;

internal class EntityDictionarySubservice<T> : IEntityDictionarySubservice<T> where T : class, IEntity
{
    private readonly IRepository<T> repository;
    public EntityDictionarySubservice(IRepository<T> repository)
    {
        this.repository = repository;
    }

    /// <summary>
    /// Virtual so a subclass can narrow the base set that every query starts from.
    /// </summary>
    protected virtual IQueryable<T> GetEntitySet() => repository.GetAll();

    public IEnumerable<ValueItemContract> GetValues(
        Expression<Func<T, ValueItemContract>> valueSelector, 
        Expression<Func<T, bool>> filteringCondition = null)
    {
        if (valueSelector == null)
        {
            throw new ArgumentNullException(nameof(valueSelector));
        }

        // The filter is applied before projection, so it tests entity properties rather than the
        // selected items.
        var query = GetEntitySet().Where(filteringCondition ?? (_ => true)).Select(valueSelector);

        return query.ToList();
    }

    public IEnumerable<ValueItemContract> GetDistinctValues(
        Expression<Func<T, ValueItemContract>> valueSelector, 
        Expression<Func<T, bool>> filteringCondition = null)
    {
        if (valueSelector == null)
        {
            throw new ArgumentNullException(nameof(valueSelector));
        }

        var query = GetEntitySet()
            .Where(filteringCondition ?? (_ => true))
            .Select(valueSelector)
            .Where(v => v.Value != null)
            .Distinct();

        return query.ToList();
    }

    public IEnumerable<IdentifiableValueItemContract> GetIdentifiableValues(
        Expression<Func<T, IdentifiableValueItemContract>> valueSelector,
        Expression<Func<T, bool>> filteringCondition = null)
    {
        if (valueSelector == null) {
            throw new ArgumentNullException(nameof(valueSelector));
        }

        var query = GetEntitySet().Where(filteringCondition ?? (_ => true)).Select(valueSelector);

        return query.ToList();
    }

    public IEnumerable<IdentifiableValueItemContract> GetOrderedIdentifiableValues(Expression<Func<T, IdentifiableValueItemContract>> valueSelector, Expression<Func<T, object>> orderByExpression, Expression<Func<T, bool>> filteringCondition = null)
    {
        if (valueSelector == null) {
            throw new ArgumentNullException(nameof(valueSelector));
        }
        if(orderByExpression == null) {
            throw new ArgumentNullException(nameof(orderByExpression));
        }

        // Sorting happens on the entity before projection, so orderByExpression may use properties
        // the selected items lack.
        var query = GetEntitySet().Where(filteringCondition ?? (_ => true))
                .OrderBy(orderByExpression)
                .Select(valueSelector);

        return query.ToList();
    }
}
