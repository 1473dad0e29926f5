/*
 * Stores LoggingSettings as JSON through DatabaseAppSetting and defines explicit values for when
 * no row exists.
 */
using Common.Logging;

using DomainModel;
using DomainModel.Entitites;

using DomainServices.Repositories;

using Framework.DataAccess.DataContext;

namespace DomainServices.Settings.AppSettings.Types;

/// <summary>
/// Logging application settings
/// </summary>
public class LoggingAppSettings : DatabaseAppSetting<LoggingSettings>
{
	public LoggingAppSettings(
		ISecurityEntitiesRepository<AppSetting> appSettingsRepository,
		IDataContextProvider<DataEntitiesContext> dataContextProvider,
		ILogger logger)
		: base(appSettingsRepository, dataContextProvider, logger)
	{
	}

	/// <summary>
	/// Used when the row is missing or null: request logging to file is on, performance logging to
	/// the database is on, and there is no extended-logging end time.
	/// </summary>
	protected override LoggingSettings DefaultValue => new LoggingSettings
	{
		LogRequestsToFile = true,
		LogPerformanceToDb = true,
		ExtendedLoggingEnabledUntilUtc = null
	};
}
