/*
 * Stores a URL string through DatabaseAppSetting and shares the string-typed cache with the other
 * string settings.
 */
using DomainModel.Entitites;
using Framework.DataAccess.DataContext;
using DomainModel;
using DomainServices.Repositories;
using Common.Logging;

namespace DomainServices.Settings.AppSettings.Types;

public class BranemexLiveVideoProcessorUrlAppSettings : DatabaseAppSetting<string>
{
	/// <summary>
	/// A missing or null row reads back as an empty string, not null.
	/// </summary>
	protected override string DefaultValue => string.Empty;
	public BranemexLiveVideoProcessorUrlAppSettings(ISecurityEntitiesRepository<AppSetting> appSettingsRepository, IDataContextProvider<DataEntitiesContext> dataContextProvider, ILogger logger) : base(appSettingsRepository, dataContextProvider, logger)
	{
	}
}
