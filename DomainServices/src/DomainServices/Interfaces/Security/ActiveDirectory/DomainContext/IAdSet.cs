/*
 * Defines a chainable query: each configuration method returns an IAdSet<T>, and Query (a List<T>)
 * or QuerySingle (one T) ends the chain.
 */
using System.Linq.Expressions;

namespace DomainServices.Interfaces.Security.ActiveDirectory.DomainContext;

public interface IAdSet<T>
{
    IAdSet<T> WithPath(string path);

    IAdSet<T> IncludeProperty<TProp>(Expression<Func<T, TProp>> property);

    IAdSet<T> WithFilter<TProp>(Expression<Func<T, TProp>> propertyExpr, string value);

    IAdSet<T> WithIsRecursive(bool isRecursive);

    List<T> Query();

    T QuerySingle();
}
