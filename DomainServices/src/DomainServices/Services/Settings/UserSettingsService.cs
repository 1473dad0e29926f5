/*
 * Provides typed reads and writes of single user settings, each chosen by an expression that
 * selects a property of UserSettings. Both methods pass the selector straight to the settings
 * provider. Reads are wrapped in GetUserSettingContract, and writes report success.
 */
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Settings;
using DomainServices.Interfaces.Settings;
using DomainServices.Settings.Core.Interfaces;
using DomainServices.Settings.Users;
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace DomainServices.Services.Settings
{
    public class UserSettingsService : IUserSettingsService
    {
        private readonly IUserSettingsProvider userSettingsProvider;

        public UserSettingsService(IUserSettingsProvider userSettingsProvider)
        {
            this.userSettingsProvider = userSettingsProvider;
        }

        public async Task<GetUserSettingContract<T>> GetUserSetting<T>(Expression<Func<UserSettings, IReadableSetting<T>>> settingSelector)
        {
            var settingValue = await userSettingsProvider.GetValueAsync(settingSelector);
            return new GetUserSettingContract<T>
            {
                Value = settingValue
            };
        }

        public async Task<OperationResultContract> SetUserSetting<T>(Expression<Func<UserSettings, IWriteableSetting<T>>> settingSelector, T newValue)
        {
            await userSettingsProvider.SetValueAsync(settingSelector, newValue);
            // Success is reported whenever SetValueAsync completes. Any exception it throws goes
            // to the caller instead of producing a false result.
            return new OperationResultContract(true);
        }
    }
}
