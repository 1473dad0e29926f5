/*
 * Root data lake settings from the "DataLake" section. A dataset counts as enabled only when both
 * the global switch and its own switch are on. Its flush limits are the global ones with any
 * dataset overrides applied.
 */
namespace DataLake.Abstractions.Configuration;

public sealed class DataLakeOptions
{
    public const string SectionName = "DataLake";

    /// <summary>
    /// Off by default, so IsDatasetEnabled returns false for every dataset until this is set.
    /// </summary>
    public bool Enabled { get; set; }

    public string Provider { get; set; } = "S3";

    public string PathPrefix { get; set; } = "mivizo";

    /// <summary>
    /// "/mivizo/ " becomes "mivizo"; a null prefix yields an empty string so validation reports
    /// it instead of throwing.
    /// </summary>
    public string NormalizedPathPrefix => PathPrefix?.Trim().Trim('/') ?? string.Empty;

    public DataLakeFlushOptions Flush { get; set; } = new();

    public Dictionary<string, DataLakeDatasetOptions> Datasets { get; set; } = new();

    /// <summary>
    /// The dictionary uses the default case-sensitive comparer, so lookup scans the entries
    /// ignoring case. A missing name or a null entry yields fresh defaults, which means enabled
    /// with no overrides.
    /// </summary>
    public DataLakeDatasetOptions GetDataset(string datasetName)
    {
        foreach (var (name, options) in Datasets)
        {
            if (string.Equals(name, datasetName, StringComparison.OrdinalIgnoreCase))
            {
                return options ?? new DataLakeDatasetOptions();
            }
        }

        return new DataLakeDatasetOptions();
    }

    public bool IsDatasetEnabled(string datasetName) => Enabled && GetDataset(datasetName).Enabled;

    public DataLakeFlushSettings GetFlushSettings(string datasetName)
    {
        var global = Flush.ToSettings();
        var datasetFlush = GetDataset(datasetName).Flush;
        return datasetFlush is null ? global : datasetFlush.ApplyTo(global);
    }

    public DataLakeConfigurationValidation Validate()
    {
        var issues = new List<string>();

        if (string.IsNullOrWhiteSpace(Provider))
        {
            issues.Add("'DataLake:Provider' is not set.");
        }

        // Checking the normalized value means a prefix made only of slashes, such as "//", is
        // reported as unset.
        if (string.IsNullOrWhiteSpace(NormalizedPathPrefix))
        {
            issues.Add("'DataLake:PathPrefix' is not set.");
        }

        return new DataLakeConfigurationValidation(issues)
            .Combine(Flush.Validate("DataLake:Flush"));
    }
}
