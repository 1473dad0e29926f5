/*
 * Reads and writes one user setting chosen by an expression over UserSettings; the get selector
 * yields an IReadableSetting<T>, the set selector an IWriteableSetting<T>, with T matching
 * newValue.
 */
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Settings;
using DomainServices.Settings.Core.Interfaces;
using DomainServices.Settings.Users;
using System.Linq.Expressions;

namespace DomainServices.Interfaces.Settings;

public interface IUserSettingsService
{
    Task<GetUserSettingContract<T>> GetUserSetting<T>(Expression<Func<UserSettings, IReadableSetting<T>>> settingSelector);

    Task<OperationResultContract> SetUserSetting<T>(
        Expression<Func<UserSettings, IWriteableSetting<T>>> settingSelector,
        T newValue);
}
