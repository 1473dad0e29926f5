/*
 * Reads the logging settings through the application settings provider by selecting its
 * LoggingSettings member.
 */
using System.Threading.Tasks;
using Common.Logging;
using DomainServices.Settings.AppSettings;

namespace DomainServices.Settings.Logging;

public class LoggingSettingsProvider : ILoggingSettingsProvider
{
    private readonly IAppSettingsProvider appSettingsProvider;

    public LoggingSettingsProvider(IAppSettingsProvider appSettingsProvider)
    {
        this.appSettingsProvider = appSettingsProvider;
    }

    /// <summary>
    /// Awaits and returns the provider's value unchanged.
    /// </summary>
    public async Task<LoggingSettings> GetLoggingSettings()
    {
        return await appSettingsProvider.GetValueAsync<LoggingSettings>(a => a.LoggingSettings);
    }
}
