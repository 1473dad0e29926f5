/*
 * Optional per-dataset flush values where each null falls back to the given settings. For example,
 * overriding only MaxRecordsPerFile with 1000 keeps the global interval, queue limit and attempt
 * count.
 */
namespace DataLake.Abstractions.Configuration;

public sealed class DataLakeFlushOverrideOptions
{
    public int? IntervalInSeconds { get; set; }

    public int? MaxRecordsPerFile { get; set; }

    public int? MaxQueuedRecords { get; set; }

    public int? MaxWriteAttempts { get; set; }

    public DataLakeFlushSettings ApplyTo(DataLakeFlushSettings fallback) => new(
        IntervalInSeconds is int interval
            ? TimeSpan.FromSeconds(interval)
            : fallback.Interval,
        MaxRecordsPerFile ?? fallback.MaxRecordsPerFile,
        MaxQueuedRecords ?? fallback.MaxQueuedRecords,
        MaxWriteAttempts ?? fallback.MaxWriteAttempts);
}
