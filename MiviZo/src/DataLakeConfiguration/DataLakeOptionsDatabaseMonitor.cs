/*
 * Maps the shared lake settings to DataLakeOptions, so lake consumers get database values through
 * the base monitor's caching and change notifications.
 */
using DataLake.Abstractions.Configuration;
using DomainServices.Contracts.Administration.AppSettings;
using DomainServices.Services.DataLakeConfiguration;
using Microsoft.Extensions.DependencyInjection;

namespace MiviZo.DataLakeConfiguration;

/// <summary>
/// Soker lake-konfigurasjon fra databasen i stedet for appsettings.json.
/// </summary>
public sealed class DataLakeOptionsDatabaseMonitor : DataLakeDatabaseOptionsMonitor<DataLakeOptions>
{
    public DataLakeOptionsDatabaseMonitor(IServiceScopeFactory serviceScopeFactory, IDataLakeConfigurationChangeNotifier changeNotifier)
        : base(serviceScopeFactory, changeNotifier)
    {
    }

    /// <summary>
    /// Builds a new DataLakeOptions with its own Flush object on each call, so a reload hands
    /// listeners an instance that is not shared with the previous value.
    /// </summary>
    protected override DataLakeOptions Map(DataLakeConfigurationSettings settings) =>
        new()
        {
            Enabled = settings.Enabled,
            Provider = settings.Provider,
            PathPrefix = settings.PathPrefix,
            Flush = new DataLakeFlushOptions
            {
                IntervalInSeconds = settings.Flush.IntervalInSeconds,
                MaxRecordsPerFile = settings.Flush.MaxRecordsPerFile,
                MaxQueuedRecords = settings.Flush.MaxQueuedRecords,
                MaxWriteAttempts = settings.Flush.MaxWriteAttempts
            },
            Datasets = []
        };
}
