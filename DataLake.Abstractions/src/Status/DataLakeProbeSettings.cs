using System.Collections.Generic;

namespace DataLake.Abstractions.Status;

/// <summary>
/// Controls the optional probe that checks whether the configured data lake is reachable.
/// </summary>
public sealed class DataLakeProbeSettings
{
    /// <summary>
    /// Gets a value indicating whether the probe is turned on.
    /// </summary>
    public bool Enabled { get; init; }

    /// <summary>
    /// Gets the name of the provider which should be probed.
    /// </summary>
    public string Provider { get; init; } = "S3";

    /// <summary>
    /// Gets the prefix under which the probe's marker objects are written.
    /// </summary>
    public string PathPrefix { get; init; } = "commandx";

    /// <summary>
    /// Gets the provider-specific settings used by the probe.
    /// </summary>
    public IReadOnlyDictionary<string, string> ProviderSettings { get; init; } = new Dictionary<string, string>();
}
