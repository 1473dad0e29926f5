/*
 * Queues records for the lake, reporting acceptance per record or as a count.
 */
namespace DataLake.Abstractions.Ingest;

public interface IDataLakeIngestor<in TRecord>
    where TRecord : class
{
    bool IsEnabled { get; }

    bool TryEnqueue(TRecord record);

    int TryEnqueueRange(IEnumerable<TRecord> records);
}
