using DataLake.Abstractions.Datasets;

namespace DataLake.Internal;

/// <summary>
/// Ein zu schreibendes Parquet-Objekt: die Partition und die in ihr enthaltenen Datensätze.
/// </summary>
internal sealed record DataLakePartitionBatch<TRecord>(
    DataLakePartitionKey Partition,
    IReadOnlyList<TRecord> Records)
    where TRecord : class;
