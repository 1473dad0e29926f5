using System;

namespace DataLake.Abstractions.Datasets;

/// <summary>
/// Describes a dataset whose records are stored in the data lake.
/// </summary>
/// <remarks>
/// A record's eventual resting place is derived from the record itself.
/// </remarks>
/// <typeparam name="TRecord">The dataset's own record type.</typeparam>
public abstract class DataLakeDataset<TRecord> : IDataLakeDataset<TRecord>
    where TRecord : class
{
    /// <inheritdoc/>
    public abstract string Name { get; }

    /// <inheritdoc/>
    public abstract Guid GetSiteId(TRecord record);

    /// <inheritdoc/>
    public abstract DateTime GetTimestampUtc(TRecord record);

    /// <summary>
    /// The day a record belongs on by default - derived from its own site and timestamp, in UTC.
    /// </summary>
    public virtual DataLakePartitionKey GetPartition(TRecord record) => DataLakePartitionKey.ForDay(GetSiteId(record), GetTimestampUtc(record));
}
