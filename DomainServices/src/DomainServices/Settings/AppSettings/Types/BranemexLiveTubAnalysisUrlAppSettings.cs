/*
 * Stores a URL string through DatabaseAppSetting and shares the string-typed cache with the other
 * string settings.
 */
using Common.Logging;

using DomainModel;
using DomainModel.Entitites;

using DomainServices.Repositories;

using Framework.DataAccess.DataContext;

namespace DomainServices.Settings.AppSettings.Types
{
	public class BranemexLiveTubAnalysisUrlAppSettings : DatabaseAppSetting<string>
	{
		/// <summary>
		/// A missing or null row reads back as an empty string, not null.
		/// </summary>
		protected override string DefaultValue => string.Empty;

		public BranemexLiveTubAnalysisUrlAppSettings(ISecurityEntitiesRepository<AppSetting> appSettingsRepository,
			IDataContextProvider<DataEntitiesContext> dataContextProvider, ILogger logger) : base(
			appSettingsRepository, dataContextProvider, logger)
		{
		}
	}
}
