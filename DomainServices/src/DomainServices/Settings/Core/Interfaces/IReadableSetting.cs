/*
 * Declares asynchronous access to named settings. Reads and writes are split into separate
 * interfaces, and each operation comes in a plain form and a form keyed by a Guid id. A provider
 * picks a setting through a lambda over a settings type.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace DomainServices.Settings.Core.Interfaces;

public interface IReadableSetting<T>
{
    Task<T> GetValueAsync(string settingName);
    Task<T> GetValueAsync(Guid id, string settingName);
}

public interface ISettingsProvider<TSettings>
{
    /// <summary>
    /// The selector is an expression tree rather than a delegate, so an implementation can read
    /// which member was chosen. The id overloads need a modifiable setting, not just a readable or
    /// writeable one.
    /// </summary>
    Task<TValue> GetValueAsync<TValue>(Expression<Func<TSettings, IReadableSetting<TValue>>> settingSelector);
    Task<TValue> GetValueAsync<TValue>(Guid id, Expression<Func<TSettings, IModifiableSetting<TValue>>> settingSelector);
    Task SetValueAsync<TValue>(Expression<Func<TSettings, IWriteableSetting<TValue>>> settingSelector, TValue value);
    Task SetValueAsync<TValue>(Guid id, Expression<Func<TSettings, IModifiableSetting<TValue>>> settingSelector, TValue value);
}

/// <summary>
/// Scopes a setting by both an id and a site id. Reading and writing are declared on one interface
/// here.
/// </summary>
public interface ISiteAccessSetting<T>
{
    Task<T> GetValueAsync(Guid id, Guid siteId, string settingName);
    /// <summary>
    /// Set setting for selected site and id
    /// </summary>
    /// <param name="id">Client ID</param>
    /// <param name="siteId">Site ID</param>
    /// <param name="settingName">Setting name</param>
    /// <param name="value">Setting T</param>
    Task SetValueAsync(Guid id, Guid siteId, string settingName, T value);
}

public interface IWriteableSetting<T>
{
    Task SetValueAsync(string settingName, T value);
    Task SetValueAsync(Guid id, string settingName, T value);
}
