using DataLake.Abstractions.Status;

namespace DataLake.Internal;

/// <summary>
/// Istzustand des Datensee-Connectors. Der Flush-Dienst haelt ihn aktuell, die Dataset-Sinks lesen ihn.
/// </summary>
internal sealed class DataLakeRuntime
{
    private DataLakeStatus status = DataLakeStatus.Disabled();

    /// <summary>
    /// The volatile read and write let sinks on other threads read the status without locking,
    /// since the whole record reference is swapped.
    /// </summary>
    public DataLakeStatus Status => Volatile.Read(ref status);

    public void Update(DataLakeStatus value) => Volatile.Write(ref status, value);

    /// <summary>
    /// Unreachable still accepts records so they can be buffered until the store answers again.
    /// Disabled and NotConfigured discard them.
    /// </summary>
    public bool AcceptsRecords => Status.Availability is DataLakeAvailability.Ready or DataLakeAvailability.Unreachable;
}
