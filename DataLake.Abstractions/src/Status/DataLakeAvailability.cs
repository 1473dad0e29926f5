/*
 * Availability states that data lake status can report.
 */
namespace DataLake.Abstractions.Status;

public enum DataLakeAvailability
{
    Disabled,
    NotConfigured,
    Unreachable,
    Ready
}
