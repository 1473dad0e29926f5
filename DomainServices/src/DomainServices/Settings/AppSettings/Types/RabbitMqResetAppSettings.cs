/*
 * Stores a string value through DatabaseAppSetting and shares the string-typed cache with the
 * other string settings.
 */
using Common.Logging;
using DomainModel.Entitites;
using Framework.DataAccess.DataContext;
using DomainModel;
using DomainServices.Repositories;

namespace DomainServices.Settings.AppSettings.Types;

public class RabbitMqResetAppSettings : DatabaseAppSetting<string>
{
	/// <summary>
	/// A missing or null row reads back as an empty string, not null.
	/// </summary>
	protected override string DefaultValue => string.Empty;
	public RabbitMqResetAppSettings(ISecurityEntitiesRepository<AppSetting> appSettingsRepository, IDataContextProvider<DataEntitiesContext> dataContextProvider, ILogger logger) : base(appSettingsRepository, dataContextProvider, logger)
	{
	}
}
