/*
 * Projects entities of type T into value-item contracts through caller-supplied expressions, with
 * an optional filter. The interface is internal to its assembly. Because the inputs are expression
 * trees, an implementation can hand them to a query provider.
 */
using Framework.DataAccess.Entities;
using DomainServices.Contracts.Common;

namespace Interfaces.CommonServices
{
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;

    internal interface IEntityDictionarySubservice<T> where T : class, IEntity
    {
        /// <summary>
        /// filteringCondition defaults to null, so callers may pass no filter.
        /// </summary>
        IEnumerable<ValueItemContract> GetValues(
            Expression<Func<T, ValueItemContract>> valueSelector,
            Expression<Func<T, bool>> filteringCondition = null);

        IEnumerable<ValueItemContract> GetDistinctValues(
            Expression<Func<T, ValueItemContract>> valueSelector,
            Expression<Func<T, bool>> filteringCondition = null);

        IEnumerable<IdentifiableValueItemContract> GetIdentifiableValues(
            Expression<Func<T, IdentifiableValueItemContract>> valueSelector,
            Expression<Func<T, bool>> filteringCondition = null);

        /// <summary>
        /// The order key is typed as object, so a property of any type can be passed. The filter
        /// stays optional and comes last.
        /// </summary>
        IEnumerable<IdentifiableValueItemContract> GetOrderedIdentifiableValues(
            Expression<Func<T, IdentifiableValueItemContract>> valueSelector,
            Expression<Func<T, object>> orderByExpression,
            Expression<Func<T, bool>> filteringCondition = null);
    }
}
