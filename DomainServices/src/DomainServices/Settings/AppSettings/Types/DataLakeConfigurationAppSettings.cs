/*
 * Stores DataLakeConfigurationSettings as JSON through DatabaseAppSetting, with a fresh settings
 * object as the default.
 */
using Common.Logging;

using DomainModel;
using DomainModel.Entitites;

using DomainServices.Contracts.Administration.AppSettings;
using DomainServices.Repositories;

using Framework.DataAccess.DataContext;

namespace DomainServices.Settings.AppSettings.Types;

/// <summary>
/// Data lake configuration application settings
/// </summary>
public class DataLakeConfigurationAppSettings : DatabaseAppSetting<DataLakeConfigurationSettings>
{
    /// <summary>
    /// The getter builds a new instance on each access. GetValueAsync caches the first one it
    /// returns, so later reads of a missing row share that object.
    /// </summary>
    protected override DataLakeConfigurationSettings DefaultValue => new DataLakeConfigurationSettings();

    public DataLakeConfigurationAppSettings(ISecurityEntitiesRepository<AppSetting> appSettingsRepository, IDataContextProvider<DataEntitiesContext> dataContextProvider, ILogger logger) : base(appSettingsRepository, dataContextProvider, logger)
    {
    }
}
