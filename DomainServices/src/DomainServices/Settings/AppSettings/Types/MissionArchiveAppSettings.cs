/*
 * Stores MissionArchiveSettings as JSON through DatabaseAppSetting, with a fresh settings object
 * as the default.
 */
using Common.Logging;

using DomainModel;
using DomainModel.Entitites;

using DomainServices.Repositories;
using DomainServices.Settings.AppSettings.Types;

using Framework.DataAccess.DataContext;


namespace DomainServices.Settings.AppSettings.Types
{
    public class MissionArchiveAppSettings : DatabaseAppSetting<MissionArchiveSettings>
    {
        /// <summary>
        /// A missing row yields archiving disabled, with a DeleteAfterTimeInHours of 2160, taken
        /// from MissionArchiveSettings.
        /// </summary>
        protected override MissionArchiveSettings DefaultValue => new MissionArchiveSettings();

        public MissionArchiveAppSettings(
            ISecurityEntitiesRepository<AppSetting> appSettingsRepository,
            IDataContextProvider<DataEntitiesContext> dataContextProvider,
            ILogger logger)
            : base(appSettingsRepository, dataContextProvider, logger)
        {
        }
    }
}
