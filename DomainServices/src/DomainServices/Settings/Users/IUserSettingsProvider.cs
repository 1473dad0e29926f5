using DomainServices.Settings.Core.Interfaces;

namespace DomainServices.Settings.Users
{
    public interface IUserSettingsProvider : ISettingsProvider<UserSettings>
    {
    }
}
