/*
 * Lists the settings stored per user, each resolved through the shared SettingsContext by value
 * type and setting class.
 */
using Common.Enums;
using DomainServices.Settings.Core;
using DomainServices.Settings.Core.Interfaces;
using DomainServices.Settings.Shared;
using DomainServices.Settings.Users.Types;

namespace DomainServices.Settings.Users
{
    public class UserSettings
    {
        private readonly SettingsContext context;

        /// <summary>
        /// Each access calls the context again; the property keeps no instance of its own.
        /// </summary>
        public IModifiableSetting<Language?> UiLanguage => context.AddModifiableSetting<Language?, DatabaseUserUiLanguageSetting>();
        public IModifiableSetting<Guid?> LastMissionId => context.AddModifiableSetting<Guid?, UserLastMissionIdSetting>();
        public IModifiableSetting<bool> TryOpenLastMission => context.AddModifiableSetting<bool, UserTryOpenLastMissionSetting>();
        /// <summary>
        /// Uses the generic base directly, so the default is null.
        /// </summary>
        public IModifiableSetting<ArcgisAccountSetting?> ArcgisAccount => context.AddModifiableSetting<ArcgisAccountSetting?, DatabaseUserSetting<ArcgisAccountSetting?>>();

        public UserSettings(SettingsContext context)
        {
            this.context = context;
        }
    }
}
