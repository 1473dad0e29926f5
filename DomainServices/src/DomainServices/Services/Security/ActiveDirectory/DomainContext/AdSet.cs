/*
 * Base for fluent LDAP queries over one directory domain. Callers configure the set with WithPath,
 * WithIsRecursive, WithFilter and IncludeProperty, then run Query or QuerySingle. Those settings
 * are kept on the instance and apply to every later query on it. Each query opens a directory
 * entry at the chosen path and searches for objects of the subclass's type with the requested
 * attributes. The subclass then turns each result into an entity.
 */
using System.DirectoryServices;
using System.Linq.Expressions;
using System.Reflection;
using Common.Extensions;
using DomainServices.Interfaces.Security.ActiveDirectory.DomainContext;

namespace DomainServices.Services.Security.ActiveDirectory.DomainContext;

public abstract class AdSet<T> : IAdSet<T> where T : class
{
    protected ActiveDirectoryDomain domain;

    private string path;
    private string propertyfilter;
    private bool isRecursive;

    /// <summary>
    /// Attributes asked for through IncludeProperty, kept without duplicates and never cleared.
    /// </summary>
    private List<string> queryProperties = new List<string>();

    protected abstract List<string> DefaultPropertiesToLoad { get; }
    protected abstract string Type { get; }
    protected abstract T ParseSingleResult(SearchResult searchResult);

    /// <summary>
    /// Once any property is included, only the included ones are loaded and the subclass defaults
    /// are dropped entirely.
    /// </summary>
    protected List<string> propertiesToLoad => queryProperties.Any() ? queryProperties : DefaultPropertiesToLoad;


    public AdSet(ActiveDirectoryDomain domain)
    {
        this.domain = domain;
    }

    private string GetLdapPath()
    {
        // Without a path, the search starts at the domain root.
        if (path.IsNullOrEmpty())
        {
            return domain.GetLdapPath();
        }

        return "LDAP://" + path;
    }

    private string GetFilter()
    {
        var filter = $"(objectClass={Type})";
        if (!String.IsNullOrEmpty(propertyfilter))
        {
            // The property filter is ANDed with the class, e.g.
            // "(&(objectClass=user)(samaccountname=x))"; the value is escaped when it is set.
            filter = $"(&{filter}({propertyfilter}))";
        }

        return filter;
    }

    private SearchScope GetSearchScope()
    {
        // Subtree searches the base entry and everything beneath it; OneLevel, the default,
        // returns only its direct children.
        if (isRecursive)
        {
            return SearchScope.Subtree;
        }

        return SearchScope.OneLevel;
    }

    public IAdSet<T> WithIsRecursive(bool isRecursive)
    {
        this.isRecursive = isRecursive;
        return this;
    }

    public IAdSet<T> WithPath(string path)
    {
        this.path = path.EscapeSlash();
        return this;
    }

    public IAdSet<T> IncludeProperty<TProp>(Expression<Func<T, TProp>> propertyExpr)
    {
        var propertyName = GetAdPropertyName(propertyExpr);

        if (!queryProperties.Contains(propertyName))
        {
            queryProperties.Add(propertyName);
        }

        return this;
    }

    public static string GetAdPropertyName<TProp>(Expression<Func<T, TProp>> propertyExpr)
    {
        // Only a direct property access such as x => x.Sid is accepted. x => x.Sid.Length is also
        // a member access, but Length has no mapping attribute, so it throws the first exception.
        if (propertyExpr.Body is MemberExpression memberExpression &&
            memberExpression.Member is PropertyInfo propertyInfo)
        {
            var propertyNameAttr = propertyInfo.GetCustomAttribute<AdPropertyMapping>();
            if (propertyNameAttr == null)
            {
                throw new InvalidOperationException("AdPropertyMapping");
            }

            return propertyNameAttr.PropertyName;
        }

        throw new InvalidOperationException("propertyExpr");
    }

    public IAdSet<T> WithFilter<TProp>(Expression<Func<T, TProp>> propertyExpr, string filterValue)
    {
        var propertyName = GetAdPropertyName(propertyExpr);
        // Only one property filter is held; a later call replaces the earlier one.
        propertyfilter = $"{propertyName}={EscapeLdapFilterValue(filterValue)}";

        return this;
    }

    private static string EscapeLdapFilterValue(string value)
    {
        // Escapes the characters that are special in LDAP filters as a backslash plus two hex
        // digits. A value like a*(b) becomes a\2a\28b\29 and matches literally instead of acting
        // as a wildcard or grouping.
        if (value == null)
        {
            return value;
        }

        var sb = new System.Text.StringBuilder();
        foreach (var c in value)
        {
            switch (c)
            {
                case '\\': sb.Append(@"\5c"); break;
                case '*': sb.Append(@"\2a"); break;
                case '(': sb.Append(@"\28"); break;
                case ')': sb.Append(@"\29"); break;
                case '\0': sb.Append(@"\00"); break;
                default: sb.Append(c); break;
            }
        }

        return sb.ToString();
    }

    private R QuerySearcher<R>(Func<DirectorySearcher, R> searcherAction)
    {
        var ldapPath = GetLdapPath();
        var filter = GetFilter();

        // The entry and searcher are disposed when the action returns, so the action must finish
        // reading results before then.
        using (var entry = new DirectoryEntry(ldapPath))
        {
            using (var directorySearcher = new DirectorySearcher(entry, filter))
            {
                directorySearcher.PropertiesToLoad.AddRange(propertiesToLoad.ToArray());
                // A nonzero page size makes the search paged, so result sets larger than a single
                // server response are still returned in full.
                directorySearcher.PageSize = 1000;
                directorySearcher.SearchScope = GetSearchScope();

                return searcherAction.Invoke(directorySearcher);
            }
        }
    }

    public List<T> Query()
    {
        return QuerySearcher((principalSearcher) =>
        {
            var result = new List<T>();
            var searchResultCollection = principalSearcher.FindAll();
            foreach (SearchResult searchResult in searchResultCollection)
            {
                var aObjectInfo = ParseSingleResult(searchResult);
                result.Add(aObjectInfo);
            }

            return result;
        });
    }

    public T QuerySingle()
    {
        return QuerySearcher((principalSearcher) =>
        {
            var searchResult = principalSearcher.FindOne();
            if (searchResult != null)
            {
                var aObjectInfo = ParseSingleResult(searchResult);
                return aObjectInfo;
            }

            // Returns null when nothing matches.
            return default;
        });
    }
}
