/*
 * Exposes the configured UserSettings through the shared base settings provider.
 */
using DomainServices.Settings.Core;

namespace DomainServices.Settings.Users
{
    internal class UserSettingsProvider(UserSettings settingsConfiguration) : BaseSettingsProvider<UserSettings>(settingsConfiguration), IUserSettingsProvider
    {
    }
}
