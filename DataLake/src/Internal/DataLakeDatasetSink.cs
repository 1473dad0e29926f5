using DataLake.Abstractions.Configuration;
using DataLake.Abstractions.Datasets;
using DataLake.Abstractions.Ingest;
using DataLake.Abstractions.Storage;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace DataLake.Internal;

/// <summary>
/// The write path of one dataset: an in-memory, bounded, per-day/site buffer, the per-dataset flush settings, and
/// the logic that turns a partition batch into one serialized Parquet object in the file store.
/// </summary>
/// <remarks>
/// A flush writes each partition's batch in chunks of at most <see cref="DataLakeFlushSettings.MaxRecordsPerFile"/>:
/// it snapshots a batch and only removes it from the buffer once written. A write that still fails after its retries
/// stays buffered for the next flush instead of being lost.
/// </remarks>
internal sealed class DataLakeDatasetSink<TRecord> : IDataLakeIngestor<TRecord>, IDataLakeDatasetSink
    where TRecord : class, new()
{
    private readonly IDataLakeDataset<TRecord> _dataset;
    private readonly IOptionsMonitor<DataLakeOptions> _options;
    private readonly DataLakeObjectKeyBuilder _keyBuilder;
    private readonly DataLakeRuntime _runtime;
    private readonly ILogger _logger;
    private readonly DataLakeDatasetBuffer<TRecord> _buffer = new();
    private DateTimeOffset? lastFlushedAt;

    public DataLakeDatasetSink(
        IDataLakeDataset<TRecord> dataset,
        IOptionsMonitor<DataLakeOptions> options,
        DataLakeObjectKeyBuilder keyBuilder,
        DataLakeRuntime runtime,
        ILogger<DataLakeDatasetSink<TRecord>> logger)
    {
        _dataset = dataset;
        _options = options;
        _keyBuilder = keyBuilder;
        _runtime = runtime;
        _logger = logger;
    }

    /// <inheritdoc />
    public string Name => _dataset.Name;

    /// <summary>Records not yet persisted.</summary>
    public int PendingCount => _buffer.PendingCount;

    /// <summary>Records dropped by the buffer.</summary>
    public long DroppedCount => _buffer.DroppedCount;

    /// <summary>Whether the dataset accepts records right now.</summary>
    public bool IsEnabled => _options.CurrentValue.IsDatasetEnabled(Name) && _runtime.AcceptsRecords;

    internal DataLakeDatasetBuffer<TRecord> Buffer => _buffer;

    /// <inheritdoc />
    public bool TryEnqueue(TRecord record)
    {
        // Null records and records arriving while the dataset is disabled are refused without
        // touching the buffer or its dropped count.
        if (record is null || !IsEnabled)
        {
            return false;
        }

        var settings = _options.CurrentValue.GetFlushSettings(Name);

        // Settings are read per call, so a change to MaxQueuedRecords takes effect on the next
        // enqueue without a restart.
        return _buffer.TryAdd(_dataset.GetPartition(record), record, settings.MaxQueuedRecords);
    }

    /// <inheritdoc />
    public int TryEnqueueRange(IEnumerable<TRecord> records)
    {
        if (records is null)
        {
            return 0;
        }

        var accepted = 0;

        foreach (var record in records)
        {
            if (TryEnqueue(record))
            {
                accepted++;
            }
        }

        return accepted;
    }

    /// <summary>Whether the buffer should be written out now (following its per-dataset settings).</summary>
    public bool ShouldFlush(DateTimeOffset nowUtc)
    {
        if (_buffer.PendingCount == 0)
        {
            return false;
        }

        var settings = _options.CurrentValue.GetFlushSettings(Name);

        // at least a full file's worth of records is waiting
        if (_buffer.PendingCount >= settings.MaxRecordsPerFile)
        {
            return true;
        }

        // A sink that has never flushed is due at once; afterwards a partial batch waits until the
        // interval has passed since the last flush attempt.
        return lastFlushedAt is null || nowUtc - lastFlushedAt.Value >= settings.Interval;
    }

    /// <inheritdoc />
    public async Task<bool> FlushAsync(
        IDataLakeObjectStore store,
        DateTimeOffset nowUtc,
        CancellationToken cancellationToken)
    {
        var currentOptions = _options.CurrentValue;
        var settings = currentOptions.GetFlushSettings(Name);
        // Batches are only peeked here; records leave the buffer solely through Commit after a
        // successful write, so a failed batch is still there for the next flush.
        var batches = _buffer.PeekBatches(settings.MaxRecordsPerFile);
        // The time is recorded before writing, so a flush that fails still restarts the interval
        // and does not trigger an immediate retry on every check.
        lastFlushedAt = nowUtc;

        var allWritten = true;

        foreach (var batch in batches)
        {
            cancellationToken.ThrowIfCancellationRequested();

            if (await TryWriteBatchAsync(store, batch, currentOptions, settings, nowUtc, cancellationToken))
            {
                // Only the written count is committed, which removes exactly the records that were
                // snapshotted even if more were enqueued for that partition meanwhile.
                _buffer.Commit(batch.Partition, batch.Records.Count);
            }
            else
            {
                // still buffered, retried on the next flush; keep writing the rest
                allWritten = false;
            }
        }

        // False means at least one batch stayed buffered; batches written before or after it are
        // already committed.
        return allWritten;
    }

    private async Task<bool> TryWriteBatchAsync(
        IDataLakeObjectStore store,
        DataLakePartitionBatch<TRecord> batch,
        DataLakeOptions currentOptions,
        DataLakeFlushSettings settings,
        DateTimeOffset nowUtc,
        CancellationToken cancellationToken)
    {
        // The key is built once outside the retry loop, so every attempt targets the same object
        // and a retry after a partial write overwrites it instead of creating a second file.
        var key = _keyBuilder.NewFileKey(
            currentOptions.NormalizedPathPrefix,
            Name,
            batch.Partition,
            nowUtc.UtcDateTime);

        // With MaxWriteAttempts of zero or less no write is tried and the batch counts as failed,
        // staying buffered.
        for (var attempt = 1; attempt <= settings.MaxWriteAttempts; attempt++)
        {
            try
            {
                // The batch is serialized anew on each attempt because the stream from a failed
                // attempt may have been partly consumed.
                await using var content = await ParquetRecordSerializer.SerializeAsync(batch.Records, cancellationToken);
                await store.WriteAsync(key, content, cancellationToken);

                _logger.LogDebug(
                    "Data lake: wrote {RecordCount} records of dataset '{Dataset}' to '{Key}'.",
                    batch.Records.Count,
                    Name,
                    key);

                return true;
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception exception)
            {
                // the batch is still held in memory by the buffer, so the next flush will try again
                _logger.LogWarning(
                    exception,
                    "Data lake: attempt {Attempt} of {MaxAttempts} to write {RecordCount} records of dataset '{Dataset}' to '{Key}' failed.",
                    attempt,
                    settings.MaxWriteAttempts,
                    batch.Records.Count,
                    Name,
                    key);
            }
        }

        _logger.LogError(
            "Data lake: giving up on {RecordCount} records of dataset '{Dataset}' for partition '{Partition}' for now; they stay buffered and are retried.",
            batch.Records.Count,
            Name,
            batch.Partition);

        return false;
    }
}
