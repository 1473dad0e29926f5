using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace MiviZo.Attributes.OrderableProps
{
    /// <summary>
    /// Finds the property of T marked with [OrderableProp] for a given order option.
    /// </summary>
    public static class OrderablePropResolver
    {
        /// <summary>
        /// Returns x => (object)x.Property for the property whose [OrderableProp] names orderEnum, or
        /// null when T has no such property.
        /// </summary>
        public static Expression<Func<T, object>> GetOrderExpression<T, TOrderEnum>(TOrderEnum orderEnum)
            where TOrderEnum : struct, Enum
        {
            var property = typeof(T)
                .GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(p => p.GetCustomAttributes(typeof(global::Attributes.OrderablePropAttribute), true)
                    .Cast<global::Attributes.OrderablePropAttribute>()
                    .Any(a => a.OrderOption.Equals(orderEnum)));
            if (property == null)
            {
                return null;
            }

            var parameter = Expression.Parameter(typeof(T), "x");
            var body = Expression.Convert(Expression.Property(parameter, property), typeof(object));
            return Expression.Lambda<Func<T, object>>(body, parameter);
        }
    }
}
