/*
 * Defines the application settings exchanged with the administration layer, including a nested
 * data lake configuration. The data lake part exists in two parallel forms. The contract types
 * have an S3 part with SecretAccessKeyChanged and HasSecretAccessKey flags. The settings types
 * have an S3 part with SecretAccessKeySalt instead. Both forms use the same flush and resource
 * tracking types, so those defaults apply to either form.
 */
namespace DomainServices.Contracts.Administration.AppSettings;

public class AppSettingsContract
{
    public string BranemexLiveTubAnalysisUrl { get; set; }
    public string BranemexLiveVideoProcessorUrl { get; set; }
    public int? ElsCleanerDeleteAfterTimeInHours { get; set; }
    public int? ElsCleanerMaxNumberOfEntriesThatCanBeDeleted { get; set; }
    public int? ElsCleanerElsMissionsLimit { get; set; }
    public int? ElsCleanerExecutionIntervalInMilliseconds { get; set; }
    public bool ElsCleanerBasedOnTimeEnabled { get; set; }
    public bool ElsCleanerDeleteNonOpenedElsMissionsEnabled { get; set; }
    public int? MissionArchiveDeleteAfterTimeInHours { get; set; }
    public bool MissionArchiveEnabled { get; set; }
    public int MaxInvalidLoginAttempts { get; set; }
    public DataLakeConfigurationContract DataLakeConfiguration { get; set; }
}

/// <summary>
/// S3, Flush and ResourceTracking are created with the object, so they are not null unless a caller
/// sets them to null.
/// </summary>
public class DataLakeConfigurationContract
{
    public bool Enabled { get; set; }
    public string Provider { get; set; } = "S3";
    public string PathPrefix { get; set; } = "commandx";
    public DataLakeS3ConfigurationContract S3 { get; set; } = new();
    public DataLakeFlushConfigurationSettings Flush { get; set; } = new();
    public ResourceTrackingConfigurationSettings ResourceTracking { get; set; } = new();
}

public class DataLakeS3ConfigurationContract
{
    public string BucketName { get; set; }
    public string ServiceUrl { get; set; }
    public string AccessKeyId { get; set; }
    public string SecretAccessKey { get; set; }
    public bool SecretAccessKeyChanged { get; set; }
    public bool HasSecretAccessKey { get; set; }
    public bool ForcePathStyle { get; set; } = true;
    public bool AllowInvalidCertificates { get; set; }
    public string Region { get; set; }
}

/// <summary>
/// Mirrors DataLakeConfigurationContract field for field, with the same defaults, except that S3
/// uses the settings variant.
/// </summary>
public class DataLakeConfigurationSettings
{
    public bool Enabled { get; set; }
    public string Provider { get; set; } = "S3";
    public string PathPrefix { get; set; } = "commandx";
    public DataLakeS3ConfigurationSettings S3 { get; set; } = new();
    public DataLakeFlushConfigurationSettings Flush { get; set; } = new();
    public ResourceTrackingConfigurationSettings ResourceTracking { get; set; } = new();
}

public class DataLakeS3ConfigurationSettings
{
    public string BucketName { get; set; }
    public string ServiceUrl { get; set; }
    public string AccessKeyId { get; set; }
    public string SecretAccessKey { get; set; }
    public string SecretAccessKeySalt { get; set; }
    public bool ForcePathStyle { get; set; } = true;
    public bool AllowInvalidCertificates { get; set; }
    public string Region { get; set; }
}

/// <summary>
/// By default this flushes every 180 seconds and allows at most 50,000 records per file, 100,000
/// queued records and 3 write attempts.
/// </summary>
public class DataLakeFlushConfigurationSettings
{
    public int IntervalInSeconds { get; set; } = 180;
    public int MaxRecordsPerFile { get; set; } = 50_000;
    public int MaxQueuedRecords { get; set; } = 100_000;
    public int MaxWriteAttempts { get; set; } = 3;
}

/// <summary>
/// Defaults are minimums of 10 meters and 60 seconds, a 31-day maximum query range and a 5-meter
/// downsample tolerance.
/// </summary>
public class ResourceTrackingConfigurationSettings
{
    public double MinimumDistanceInMeters { get; set; } = 10;
    public int MinimumIntervalInSeconds { get; set; } = 60;
    public int MaximumQueryRangeInDays { get; set; } = 31;
    public double DownsampleToleranceInMeters { get; set; } = 5;
}
