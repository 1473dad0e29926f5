using System.Collections;
using System.Collections.Concurrent;

using DataLake.Abstractions.Datasets;

namespace DataLake.Internal;

/// <summary>
/// An in-memory buffer of pending records, grouped by partition key.
/// </summary>
internal sealed class DataLakeDatasetBuffer<TRecord>
  where TRecord : class
{
  private readonly ConcurrentDictionary<DataLakePartitionKey, ConcurrentQueue<TRecord>> partitions = new();
  /// <summary>
  /// Counted across all partitions, so the limit in TryAdd applies to the whole buffer.
  /// </summary>
  private int pendingCount;
  private long droppedCount;

  /// <summary>
  /// The total number of records which are currently buffered.
  /// </summary>
  public int PendingCount
    => Volatile.Read(in pendingCount);

  /// <summary>
  /// The number of records which were dropped, because the buffer was full.
  /// </summary>
  public long DroppedCount
    => Interlocked.Read(in droppedCount);

  /// <summary>
  /// Attempts to buffer a record. Fails, if the buffer already contains the maximum number of records.
  /// </summary>
  public bool TryAdd(DataLakePartitionKey partition, TRecord record, int maxQueuedRecords)
  {
    // The check and the increment are separate steps, so concurrent callers can push the count
    // slightly past maxQueuedRecords.
    if (Volatile.Read(in pendingCount) >= maxQueuedRecords)
    {
      Interlocked.Increment(ref droppedCount);
      return false;
    }

    // Queues are never removed, so partitions that have been drained stay empty and PeekBatches
    // skips them.
    var queue = partitions.GetOrAdd(partition, _ => new());
    queue.Enqueue(record);

    Interlocked.Increment(ref pendingCount);

    return true;
  }

  /// <summary>
  /// Returns the batches of buffered records per partition, without removing them from the buffer.
  /// </summary>
  public IReadOnlyList<DataLakePartitionBatch<TRecord>> PeekBatches(int maxRecordsPerBatch)
  {
    var batches = new List<DataLakePartitionBatch<TRecord>>();

    foreach (var (partition, queue) in partitions)
    {
      // Records stay queued. With 1200 queued and maxRecordsPerBatch 500, this yields the 500
      // oldest.
      var records = queue.Take(maxRecordsPerBatch).ToArray();
      if (records.Length == 0)
      {
        continue;
      }

      batches.Add(new(partition, records));
    }

    return batches;
  }

  /// <summary>
  /// Removes the given number of records of a partition from the buffer. This is called, when a batch was persisted.
  /// </summary>
  public void Commit(DataLakePartitionKey partition, int recordCount)
  {
    // Committing an unknown partition does nothing.
    if (!partitions.TryGetValue(partition, out var queue))
    {
      return;
    }

    var committedCount = 0;
    // Dequeues from the head, matching the oldest records returned by PeekBatches. It stops early
    // if fewer than recordCount are queued.
    while (committedCount < recordCount && queue.TryDequeue(out _))
    {
      Interlocked.Decrement(ref pendingCount);
      committedCount++;
    }
  }

  /// <summary>
  /// Takes a snapshot of all pending records which are contained in partitions, accepted by the given filter.
  /// </summary>
  public IEnumerable<TRecord> SnapshotPending(Func<DataLakePartitionKey, bool> partitionFilter)
  {
    // Lazy: partitions are filtered during enumeration, so records added or committed meanwhile
    // may or may not appear.
    foreach (var (partition, queue) in partitions)
    {
      if (!partitionFilter(partition))
      {
        continue;
      }

      foreach (var record in queue)
      {
        yield return record;
      }
    }
  }
}
