/*
 * Keys data by site and calendar day. ForDay keeps only the date part of the timestamp, so 23:59
 * and 00:01 the next day fall into different partitions.
 */
namespace DataLake.Abstractions.Datasets;

public readonly record struct DataLakePartitionKey(Guid SiteId, DateOnly Date)
{
    public static DataLakePartitionKey ForDay(Guid siteId, DateTime timestampUtc)
        => new(siteId, DateOnly.FromDateTime(timestampUtc));

    // Hive-style: site=<guid>/date=yyyy-MM-dd
    public string ToKeySegment() => $"site={SiteId:D}/date={Date:yyyy-MM-dd}";

    public override string ToString() => ToKeySegment();
}
