/*
 * Reports data lake status. The two probing overloads check the store, one without settings and
 * one with settings supplied by the caller.
 */
namespace DataLake.Abstractions.Status;

public interface IDataLakeStatusProvider
{
    Task<DataLakeStatus> GetStatusAsync(CancellationToken cancellationToken = default);

    Task<DataLakeStatus> ProbeAsync(CancellationToken cancellationToken = default);

    Task<DataLakeStatus> ProbeAsync(DataLakeProbeSettings settings, CancellationToken cancellationToken = default);
}
