/*
 * Streams one dataset's records for a query's site and time window from the object store.
 * ReadAsync walks each UTC day in the window and calls ReadPartitionAsync for that day.
 * ReadPartitionAsync lists the day's stored objects, deserializes each one through
 * ReadObjectAsync, and can add matching pending records from the sink's buffer. It then sorts the
 * day by timestamp. IsInRange applies the exact window, because a day partition can hold records
 * outside it, and ReadAsync stops once MaxRecords have been emitted across all days.
 */
using System.Runtime.CompilerServices;
using DataLake.Abstractions.Configuration;
using DataLake.Abstractions.Datasets;
using DataLake.Abstractions.Query;
using DataLake.Abstractions.Storage;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Parquet.Serialization;

namespace DataLake.Internal;

/// <summary>
/// Reads the records of one dataset back out of the file store. The time window is matched against the UTC day
/// part of the key: every day of the requested range is listed under the query's site, and each day's records
/// are returned sorted by timestamp. Pending (not yet persisted) records can optionally be mixed in.
/// </summary>
internal sealed class DataLakeDatasetReader<TRecord> : IDataLakeReader<TRecord>
    where TRecord : class, new()
{
    private readonly IDataLakeDataset<TRecord> _dataset;
    /// <summary>
    /// Only used here to snapshot pending records that have not been flushed yet, when a query sets
    /// IncludePending.
    /// </summary>
    private readonly DataLakeDatasetSink<TRecord> _sink;
    private readonly DataLakeObjectStoreAccessor _storeAccessor;
    /// <summary>
    /// Read through CurrentValue on each query, so a changed path prefix applies from the next
    /// read.
    /// </summary>
    private readonly IOptionsMonitor<DataLakeOptions> _options;
    private readonly DataLakeObjectKeyBuilder _keyBuilder;
    private readonly DataLakeRuntime _runtime;
    private readonly ILogger<DataLakeDatasetReader<TRecord>> _logger;

    public DataLakeDatasetReader(
        IDataLakeDataset<TRecord> dataset,
        DataLakeDatasetSink<TRecord> sink,
        DataLakeObjectStoreAccessor storeAccessor,
        IOptionsMonitor<DataLakeOptions> options,
        DataLakeObjectKeyBuilder keyBuilder,
        DataLakeRuntime runtime,
        ILogger<DataLakeDatasetReader<TRecord>> logger)
    {
        _dataset = dataset;
        _sink = sink;
        _storeAccessor = storeAccessor;
        _options = options;
        _keyBuilder = keyBuilder;
        _runtime = runtime;
        _logger = logger;
    }

    /// <inheritdoc />
    public async IAsyncEnumerable<TRecord> ReadAsync(
        DataLakeQuery query,
        [EnumeratorCancellation] CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(query);

        // An inactive runtime or a missing store gives an empty sequence, not an exception.
        if (!_runtime.AcceptsRecords)
        {
            yield break;
        }

        var store = _storeAccessor.TryGet();
        if (store is null)
        {
            yield break;
        }

        var pathPrefix = _options.CurrentValue.NormalizedPathPrefix;
        // Both ends count as whole days. A window from 22:00 on day D to 01:00 on day D+2 lists
        // partitions D, D+1 and D+2, and IsInRange then drops the hours outside the window.
        var lastDay = DateOnly.FromDateTime(query.ToUtc);
        var emitted = 0;

        // materialize one partition (day) at a time so a wide range doesn't sit in memory all at once
        for (var day = DateOnly.FromDateTime(query.FromUtc); day <= lastDay; day = day.AddDays(1))
        {
            var partition = new DataLakePartitionKey(query.SiteId, day);
            var recordsForDay = await ReadPartitionAsync(store, partition, pathPrefix, query, cancellationToken);

            foreach (var record in recordsForDay)
            {
                // The limit counts records across all days together. With MaxRecords 0, nothing is
                // yielded, but the first day is still read.
                if (query.MaxRecords is { } limit && emitted >= limit)
                {
                    yield break;
                }

                emitted++;
                yield return record;
            }
        }
    }

    private async Task<List<TRecord>> ReadPartitionAsync(
        IDataLakeObjectStore store,
        DataLakePartitionKey partition,
        string pathPrefix,
        DataLakeQuery query,
        CancellationToken cancellationToken)
    {
        var records = new List<TRecord>();
        var prefix = _keyBuilder.PartitionPrefix(pathPrefix, _dataset.Name, partition);

        await foreach (var storedObject in store.ListAsync(prefix, cancellationToken))
        {
            records.AddRange(await ReadObjectAsync(store, storedObject, query, cancellationToken));
        }

        if (query.IncludePending)
        {
            // Pending records are filtered to the same partition and window as the stored files,
            // so stored and pending records can be merged into one result.
            records.AddRange(_sink.Buffer.SnapshotPending(pending => pending == partition)
                .Where(record => IsInRange(record, query)));
        }

        // Files are listed in key order and pending records are appended after them, so this sort
        // gives the caller timestamp order within each day.
        records.Sort((left, right) =>
            _dataset.GetTimestampUtc(left).CompareTo(_dataset.GetTimestampUtc(right)));

        return records;
    }

    private async Task<IEnumerable<TRecord>> ReadObjectAsync(
        IDataLakeObjectStore store,
        DataLakeObject storedObject,
        DataLakeQuery query,
        CancellationToken cancellationToken)
    {
        try
        {
            await using var content = await store.OpenReadAsync(storedObject.Key, cancellationToken);
            var result = await ParquetSerializer.DeserializeAsync<TRecord>(content, cancellationToken: cancellationToken);

            // ToArray runs the deserialized data through normalization and filtering inside the
            // try. A lazy sequence would only throw later, where the handler below could not catch
            // it.
            return result.Data
                .Select(UtcDateTimeNormalizer.Normalize)
                .Where(record => IsInRange(record, query))
                .ToArray();
        }
        catch (OperationCanceledException)
        {
            // Cancellation is rethrown so it ends the whole read instead of counting as one
            // unreadable file.
            throw;
        }
        catch (Exception exception)
        {
            // one unreadable file must not take the whole query down — skip it and keep reading the rest
            _logger.LogWarning(
                exception,
                "Data lake: skipping unreadable object '{Key}' while reading dataset '{Dataset}'.",
                storedObject.Key,
                _dataset.Name);

            return [];
        }
    }

    private bool IsInRange(TRecord record, DataLakeQuery query)
    {
        var timestampUtc = _dataset.GetTimestampUtc(record);

        // The check is inclusive at both ends, so records stamped exactly FromUtc or ToUtc are
        // returned.
        return timestampUtc >= query.FromUtc && timestampUtc <= query.ToUtc;
    }
}
