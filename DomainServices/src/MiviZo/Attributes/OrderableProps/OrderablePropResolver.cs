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
        /// x => (object)x.Reference.Property when it sits on an entity T references (the stock's
        /// material name), or null when there is no such property.
        /// </summary>
        public static Expression<Func<T, object>> GetOrderExpression<T, TOrderEnum>(TOrderEnum orderEnum)
            where TOrderEnum : struct, Enum
        {
            var parameter = Expression.Parameter(typeof(T), "x");
            var member = FindMember(parameter, orderEnum) ?? typeof(T)
                .GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.PropertyType.IsClass && !typeof(System.Collections.IEnumerable).IsAssignableFrom(p.PropertyType))
                .Select(p => FindMember(Expression.Property(parameter, p), orderEnum))
                .FirstOrDefault(m => m != null);
            if (member == null)
            {
                return null;
            }

            var body = Expression.Convert(member, typeof(object));
            return Expression.Lambda<Func<T, object>>(body, parameter);
        }

        private static Expression FindMember<TOrderEnum>(Expression owner, TOrderEnum orderEnum)
            where TOrderEnum : struct, Enum
        {
            var property = owner.Type
                .GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(p => p.GetCustomAttributes(typeof(global::Attributes.OrderablePropAttribute), true)
                    .Cast<global::Attributes.OrderablePropAttribute>()
                    .Any(a => a.OrderOption.Equals(orderEnum)));
            return property == null ? null : Expression.Property(owner, property);
        }
    }
}
