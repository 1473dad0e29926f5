/*
 * Collects configuration problems as readable messages, and an empty list means the configuration
 * is valid. Combine merges results from separate checks, keeping this result's issues first and
 * then the other's.
 */
namespace DataLake.Abstractions.Configuration;

public sealed record DataLakeConfigurationValidation(IReadOnlyList<string> Issues)
{
    public bool IsValid => Issues.Count == 0;

    public static DataLakeConfigurationValidation Valid() => new(Array.Empty<string>());

    public static DataLakeConfigurationValidation Invalid(params string[] issues) => new(issues);

    /// <summary>
    /// Reports each key whose value is null, empty or whitespace: a key "Region" with value " "
    /// yields "'Region' is not set.", and an empty dictionary yields a valid result.
    /// </summary>
    public static DataLakeConfigurationValidation ForRequiredKeys(IReadOnlyDictionary<string, string> keys)
    {
        var issues = keys
            .Where(static entry => string.IsNullOrWhiteSpace(entry.Value))
            .Select(static entry => $"'{entry.Key}' is not set.")
            .ToArray();

        return new DataLakeConfigurationValidation(issues);
    }

    public DataLakeConfigurationValidation Combine(DataLakeConfigurationValidation other) =>
        new([.. Issues, .. other.Issues]);
}
