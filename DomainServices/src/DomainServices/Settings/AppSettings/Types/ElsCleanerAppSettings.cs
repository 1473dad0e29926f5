/*
 * Stores ElsCleanerSettings as JSON through DatabaseAppSetting, with a fresh settings object as
 * the default.
 */
using Common.Logging;

using DomainModel;
using DomainModel.Entitites;

using DomainServices.Repositories;

using Framework.DataAccess.DataContext;

namespace DomainServices.Settings.AppSettings.Types;

public class ElsCleanerAppSettings : DatabaseAppSetting<ElsCleanerSettings>
{
	/// <summary>
	/// The property initializers of ElsCleanerSettings supply the default values used when no row
	/// exists.
	/// </summary>
	protected override ElsCleanerSettings DefaultValue => new ElsCleanerSettings();

	public ElsCleanerAppSettings(ISecurityEntitiesRepository<AppSetting> appSettingsRepository,
		IDataContextProvider<DataEntitiesContext> dataContextProvider, ILogger logger)
		: base(appSettingsRepository, dataContextProvider, logger)
	{
	}
}
