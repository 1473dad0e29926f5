/*
 * Holds the global flush limits read from configuration, with defaults of 180 seconds, 50,000
 * records per file, 100,000 queued records and 3 write attempts. ToSettings turns them into an
 * immutable value.
 */
namespace DataLake.Abstractions.Configuration;

public sealed class DataLakeFlushOptions
{
    public int IntervalInSeconds { get; set; } = 180;

    public int MaxRecordsPerFile { get; set; } = 50_000;

    public int MaxQueuedRecords { get; set; } = 100_000;

    public int MaxWriteAttempts { get; set; } = 3;

    public DataLakeFlushSettings ToSettings() => new(
        TimeSpan.FromSeconds(IntervalInSeconds),
        MaxRecordsPerFile,
        MaxQueuedRecords,
        MaxWriteAttempts);

    /// <summary>
    /// Checks each limit separately so that all failures are reported together. The path prefixes
    /// each message, so "DataLake:Flush" with an interval of 0 gives
    /// "'DataLake:Flush:IntervalInSeconds' must be greater than 0.".
    /// </summary>
    public DataLakeConfigurationValidation Validate(string sectionPath)
    {
        var issues = new List<string>();

        if (IntervalInSeconds <= 0)
        {
            issues.Add($"'{sectionPath}:{nameof(IntervalInSeconds)}' must be greater than 0.");
        }

        if (MaxRecordsPerFile <= 0)
        {
            issues.Add($"'{sectionPath}:{nameof(MaxRecordsPerFile)}' must be greater than 0.");
        }

        if (MaxQueuedRecords <= 0)
        {
            issues.Add($"'{sectionPath}:{nameof(MaxQueuedRecords)}' must be greater than 0.");
        }

        if (MaxWriteAttempts <= 0)
        {
            issues.Add($"'{sectionPath}:{nameof(MaxWriteAttempts)}' must be greater than 0.");
        }

        return new DataLakeConfigurationValidation(issues);
    }
}
