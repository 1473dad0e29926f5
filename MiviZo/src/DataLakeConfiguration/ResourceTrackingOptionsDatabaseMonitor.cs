/*
 * Maps the resource-tracking part of the shared settings to ResourceTrackingOptions, so the
 * distance, interval, query-range and downsampling thresholds come from the database through the
 * base monitor.
 */
using DomainServices.Contracts.Administration.AppSettings;
using DomainServices.Services.DataLakeConfiguration;
using DomainServices.Services.Resources.ResourceTracking;
using Microsoft.Extensions.DependencyInjection;

namespace MiviZo.DataLakeConfiguration;

/// <summary>
/// Soker ressurssporingens terskler fra systemvedlikeholdet.
/// </summary>
public sealed class ResourceTrackingOptionsDatabaseMonitor : DataLakeDatabaseOptionsMonitor<ResourceTrackingOptions>
{
    public ResourceTrackingOptionsDatabaseMonitor(IServiceScopeFactory serviceScopeFactory, IDataLakeConfigurationChangeNotifier changeNotifier)
        : base(serviceScopeFactory, changeNotifier)
    {
    }

    /// <summary>
    /// Copies the four threshold values one to one without range checks; whatever the reader
    /// returns, including the defaults after a failed first read, is passed on unchanged.
    /// </summary>
    protected override ResourceTrackingOptions Map(DataLakeConfigurationSettings settings) =>
        new()
        {
            MinimumDistanceInMeters = settings.ResourceTracking.MinimumDistanceInMeters,
            MinimumIntervalInSeconds = settings.ResourceTracking.MinimumIntervalInSeconds,
            MaximumQueryRangeInDays = settings.ResourceTracking.MaximumQueryRangeInDays,
            DownsampleToleranceInMeters = settings.ResourceTracking.DownsampleToleranceInMeters
        };
}
