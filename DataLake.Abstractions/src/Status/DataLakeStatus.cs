using System;
using System.Collections.Generic;

namespace DataLake.Abstractions.Status;

/// <summary>
/// The condition of the data lake as it is seen by the application.
/// </summary>
public enum DataLakeAvailability
{
    /// <summary>
    /// The data lake is turned off and was not probed at all.
    /// </summary>
    Disabled,

    /// <summary>
    /// The data lake is turned on, but its configuration is missing or invalid.
    /// </summary>
    NotConfigured,

    /// <summary>
    /// The data lake is configured, but could not be reached.
    /// </summary>
    Unreachable,

    /// <summary>
    /// The data lake is configured and a test object could be written to it and read back.
    /// </summary>
    Ready
}

/// <summary>
/// A point-in-time judgement of whether the data lake can currently be relied upon.
/// </summary>
public sealed record DataLakeStatus(
    DataLakeAvailability Availability,
    string ProviderName,
    IReadOnlyList<string> Issues,
    DateTime CheckedAtUtc)
{
    /// <summary>
    /// Gets a value indicating whether the data lake can be used.
    /// </summary>
    public bool IsUsable => Availability == DataLakeAvailability.Ready;

    /// <summary>
    /// Gets a status for a data lake which is turned off.
    /// </summary>
    public static DataLakeStatus Disabled() =>
        new(DataLakeAvailability.Disabled, string.Empty, Array.Empty<string>(), DateTime.UtcNow);

    /// <summary>
    /// Gets a status for a data lake whose configuration is incomplete or unusable.
    /// </summary>
    public static DataLakeStatus NotConfigured(string providerName, IReadOnlyList<string> issues) =>
        new(DataLakeAvailability.NotConfigured, providerName, issues, DateTime.UtcNow);

    /// <summary>
    /// Gets a status for a data lake which is configured but could not be reached.
    /// </summary>
    public static DataLakeStatus Unreachable(string providerName, string reason) =>
        new(DataLakeAvailability.Unreachable, providerName, [reason], DateTime.UtcNow);

    /// <summary>
    /// Gets a status for a data lake which is configured and verified.
    /// </summary>
    public static DataLakeStatus Ready(string providerName) =>
        new(DataLakeAvailability.Ready, providerName, Array.Empty<string>(), DateTime.UtcNow);
}
