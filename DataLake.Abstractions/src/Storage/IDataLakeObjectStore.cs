/*
 * Key-addressed object storage that writes streams under keys, lists objects by key prefix, opens
 * objects for reading and probes reachability. Instances are disposed asynchronously.
 */
namespace DataLake.Abstractions.Storage;

public interface IDataLakeObjectStore : IAsyncDisposable
{
    Task WriteAsync(string key, Stream content, CancellationToken cancellationToken = default);

    IAsyncEnumerable<DataLakeObject> ListAsync(string keyPrefix, CancellationToken cancellationToken = default);

    Task<Stream> OpenReadAsync(string key, CancellationToken cancellationToken = default);

    Task<DataLakeProbeResult> ProbeAsync(CancellationToken cancellationToken = default);
}
