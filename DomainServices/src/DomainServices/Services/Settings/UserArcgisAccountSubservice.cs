/*
 * Creates or updates a user's ArcGIS account setting from input data. The stored setting is
 * loaded, or a new one is created when none exists. It is then filled from the input and written
 * back only when Fill returns true, so when Fill returns false nothing is written.
 */
using DomainServices.Interfaces.Settings;
using DomainServices.Settings.Shared;
using DomainServices.Settings.Users;
using System;
using System.Threading.Tasks;

namespace DomainServices.Services.Settings
{
    public class UserArcgisAccountSubservice : IUserArcgisAccountSubservice
    {
        private readonly IUserSettingsProvider userSettingsProvider;

        public UserArcgisAccountSubservice(IUserSettingsProvider userSettingsProvider)
        {
            this.userSettingsProvider = userSettingsProvider;
        }

        public async Task UpsertArcgisAccount(IArcgisAccountInput addContract, Guid userId)
        {
            var arcgisAccount = await userSettingsProvider.GetValueAsync(userId, c => c.ArcgisAccount)
                                ?? new ArcgisAccountSetting();
            if (arcgisAccount.Fill(addContract))
            {
                await userSettingsProvider.SetValueAsync(userId, c => c.ArcgisAccount, arcgisAccount);
            }
        }
    }
}
