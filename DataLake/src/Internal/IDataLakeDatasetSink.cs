/*
 * Declares a named dataset sink that reports pending and dropped counts, decides by time when to
 * flush, and flushes to an object store.
 */
using DataLake.Abstractions.Storage;

namespace DataLake.Internal;

internal interface IDataLakeDatasetSink
{
    string Name { get; }

    int PendingCount { get; }

    long DroppedCount { get; }

    bool ShouldFlush(DateTimeOffset nowUtc);

    Task<bool> FlushAsync(IDataLakeObjectStore store, DateTimeOffset nowUtc, CancellationToken cancellationToken);
}
