/*
 * Returns the member name from a lambda whose body is a member access; () => order.Total and x =>
 * x.Total both give "Total".
 */
using System;
using System.Linq.Expressions;

namespace Common
{
    public static class PropertyNameHelper
    {
        public static string GetPropertyName<T>(Expression<Func<T>> propertyLambda)
        {
            var me = propertyLambda.Body as MemberExpression;

            if (me == null)
            {
                throw new ArgumentException("You must pass a lambda of the form: '() => Class.Property' or '() => object.Property'");
            }

            return me.Member.Name;
        }
        /// <summary>
        /// Casts without checking, so a body that is not a member access throws
        /// InvalidCastException instead of ArgumentException.
        /// </summary>
        public static string GetPropertyName<T, TReturn>(Expression<Func<T, TReturn>> expression)
        {
            var member = (MemberExpression)expression.Body;
            return member.Member.Name;
        }
    }
}
