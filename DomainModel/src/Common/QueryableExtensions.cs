/*
 * Applies an ascending or descending sort to a query, using a key selector typed as object.
 */
using System.ComponentModel;
using System.Linq.Expressions;

namespace DomainModel.Common
{
    public static class QueryableExtensions
    {
        public static IQueryable<T> OrderBy<T>(this IQueryable<T> source,
       Expression<Func<T, object>> keySelector, ListSortDirection direction = ListSortDirection.Ascending)
        {
            Expression body = keySelector.Body;
            // A value-type key such as x => x.Age arrives boxed as Convert(x.Age, object).
            // Stripping the Convert makes body.Type int, so Queryable.OrderBy<T, int> is called
            // instead of a sort by object.
            if (body.NodeType == ExpressionType.Convert)
            {
                body = (body as UnaryExpression).Operand;
            }
            var lambda = Expression.Lambda(body, keySelector.Parameters);

            // Any direction other than Ascending selects OrderByDescending.
            var resultExp = Expression.Call(typeof(Queryable),  direction == ListSortDirection.Ascending ? "OrderBy" : "OrderByDescending",
                new[] { typeof(T), body.Type },
                source.Expression, Expression.Quote(lambda));

            return source.Provider.CreateQuery<T>(resultExp);
        }
    }
}
