/*
 * Maps the S3 part of the shared settings to S3DataLakeConfiguration, so the bucket, endpoint,
 * credentials and connection flags come from the database through the base monitor.
 */
using DataLake.Providers.S3.Configuration;
using DomainServices.Contracts.Administration.AppSettings;
using DomainServices.Services.DataLakeConfiguration;
using Microsoft.Extensions.DependencyInjection;

namespace MiviZo.DataLakeConfiguration;

/// <summary>
/// Soker S3-konfigurasjon fra systemvedlikeholdet.
/// </summary>
public sealed class S3DataLakeConfigurationDatabaseMonitor : DataLakeDatabaseOptionsMonitor<S3DataLakeConfiguration>
{
    public S3DataLakeConfigurationDatabaseMonitor(IServiceScopeFactory serviceScopeFactory, IDataLakeConfigurationChangeNotifier changeNotifier)
        : base(serviceScopeFactory, changeNotifier)
    {
    }

    /// <summary>
    /// Copies all seven S3 values one to one; a saved change reaches S3 consumers when Reload runs,
    /// either through CurrentValue or through their OnChange listeners.
    /// </summary>
    protected override S3DataLakeConfiguration Map(DataLakeConfigurationSettings settings) =>
        new()
        {
            BucketName = settings.S3.BucketName,
            ServiceUrl = settings.S3.ServiceUrl,
            AccessKeyId = settings.S3.AccessKeyId,
            SecretAccessKey = settings.S3.SecretAccessKey,
            ForcePathStyle = settings.S3.ForcePathStyle,
            Region = settings.S3.Region,
            AllowInvalidCertificates = settings.S3.AllowInvalidCertificates
        };
}
