/*
 * Per-dataset settings, enabled by default, with optional flush overrides.
 */
namespace DataLake.Abstractions.Configuration;

public sealed class DataLakeDatasetOptions
{
    public bool Enabled { get; set; } = true;

    public DataLakeFlushOverrideOptions? Flush { get; set; }
}
