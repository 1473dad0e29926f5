using System;
using System.Linq;
using System.Linq.Expressions;
using Contracts.Material;
using Enums;

namespace MiviZo.Attributes.OrderableProps
{
    /// <summary>
    /// Extension metódy pre priamu aplikáciu [OrderableProps] atribútov na IQueryable
    /// </summary>
    public static class QueryableOrderExtensions
    {
        /// <summary>
        /// Aplikuje OrderBy alebo OrderByDescending na základe enum hodnoty s [OrderableProps] atribútom.
        /// </summary>
        /// <typeparam name="T">Entita</typeparam>
        /// <typeparam name="TOrderEnum">Enum s [OrderableProps]</typeparam>
        /// <param name="source">Queryable</param>
        /// <param name="orderEnum">Podľa ktorej hodnoty enumu triediť</param>
        /// <param name="direction">Smer triedenia</param>
        /// <returns>Usortovaný queryable</returns>
        public static IQueryable<T> ApplyOrderingFromAttribute<T, TOrderEnum>(
            this IQueryable<T> source,
            TOrderEnum orderEnum,
            PagedOrderDirection? direction)
            where TOrderEnum : struct, Enum
        {
            // Resolves the property expression mapped to the enum value by its [OrderableProps]
            // attribute.
            var expr = OrderablePropResolver.GetOrderExpression<T, TOrderEnum>(orderEnum);
            // With no mapping, the query is returned unsorted. The other overload throws in the
            // same case.
            if (expr == null) return source;

            // A null direction sorts ascending, as does any value other than Descending.
            return direction == PagedOrderDirection.Descending
                ? source.OrderByDescending(expr)
                : source.OrderBy(expr);
        }

        /// <summary>
        /// Aplikuje OrderBy alebo OrderByDescending na základe PagedSortContract.
        /// </summary>
        /// <typeparam name="T">Entita</typeparam>
        /// <typeparam name="TOrderEnum">Enum s [OrderableProps]</typeparam>
        /// <param name="source">Queryable</param>
        /// <param name="contract">PagedSortContract obsahujúci OrderBy a OrderDirection</param>
        /// <returns>Usortovaný queryable</returns>
        public static IQueryable<T> ApplyOrderingFromAttribute<T, TOrderEnum>(
            this IQueryable<T> source,
            PagedSortContract<TOrderEnum> contract)
            where TOrderEnum : struct, Enum
        {
            // Unlike the overload above, a missing mapping is an error here rather than a silent
            // no-op.
            var expr = OrderablePropResolver.GetOrderExpression<T, TOrderEnum>(contract.OrderBy);
            if (expr == null)
            {
                throw new InvalidOperationException($"No orderable property found for {contract.OrderBy}");
            }

            // Any direction other than Descending sorts ascending.
            return contract.OrderDirection == PagedOrderDirection.Descending
                ? source.OrderByDescending(expr)
                : source.OrderBy(expr);
        }
    }
}
