/*
 * Asynchronously supplies the logging settings.
 */
using System.Threading.Tasks;

namespace Common.Logging
{
	public interface ILoggingSettingsProvider
	{
		Task<LoggingSettings> GetLoggingSettings();
	}
}
