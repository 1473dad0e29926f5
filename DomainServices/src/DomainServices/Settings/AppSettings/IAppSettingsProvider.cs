using DomainServices.Settings.Core.Interfaces;

namespace DomainServices.Settings.AppSettings;

public interface IAppSettingsProvider : ISettingsProvider<AppSettings>
{
}
