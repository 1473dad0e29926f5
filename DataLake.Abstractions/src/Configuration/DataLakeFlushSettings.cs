/*
 * Resolved flush limits for one dataset, compared by value.
 */
namespace DataLake.Abstractions.Configuration;

public readonly record struct DataLakeFlushSettings(
    TimeSpan Interval,
    int MaxRecordsPerFile,
    int MaxQueuedRecords,
    int MaxWriteAttempts);
