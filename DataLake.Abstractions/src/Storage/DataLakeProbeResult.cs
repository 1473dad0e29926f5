namespace DataLake.Abstractions.Storage;

/// <summary>
/// The outcome of a write and read round-trip performed while probing the data lake.
/// </summary>
public sealed record DataLakeProbeResult(bool Succeeded, string? FailureReason)
{
    /// <summary>
    /// Gets a result indicating a successful write and read round-trip.
    /// </summary>
    public static DataLakeProbeResult Success() => new(true, null);

    /// <summary>
    /// Gets a result indicating a failed round-trip occurred.
    /// </summary>
    public static DataLakeProbeResult Failure(string reason) => new(false, reason);
}
