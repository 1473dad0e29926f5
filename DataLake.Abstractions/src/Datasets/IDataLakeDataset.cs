/*
 * Names a dataset and maps each record to its partition and timestamp.
 */
namespace DataLake.Abstractions.Datasets;

public interface IDataLakeDataset<in TRecord>
    where TRecord : class
{
    string Name { get; }

    DataLakePartitionKey GetPartition(TRecord record);

    DateTime GetTimestampUtc(TRecord record);
}
