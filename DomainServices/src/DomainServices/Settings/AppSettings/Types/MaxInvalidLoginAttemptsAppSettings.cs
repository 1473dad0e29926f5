/*
 * Stores MaxInvalidLoginAttemptsSettings as JSON through DatabaseAppSetting, with a fresh settings
 * object as the default.
 */
using Common.Logging;

using DomainModel;
using DomainModel.Entitites;

using DomainServices.Repositories;

using Framework.DataAccess.DataContext;

namespace DomainServices.Settings.AppSettings.Types;

public class MaxInvalidLoginAttemptsAppSettings : DatabaseAppSetting<MaxInvalidLoginAttemptsSettings>
{
	public MaxInvalidLoginAttemptsAppSettings(
		ISecurityEntitiesRepository<AppSetting> appSettingsRepository,
		IDataContextProvider<DataEntitiesContext> dataContextProvider,
		ILogger logger)
		: base(appSettingsRepository, dataContextProvider, logger)
	{
	}

	/// <summary>
	/// A missing row yields the class initializer's value, which sets MaxInvalidLoginAttempts to 5.
	/// </summary>
	protected override MaxInvalidLoginAttemptsSettings DefaultValue => new MaxInvalidLoginAttemptsSettings();
}
