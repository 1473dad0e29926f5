using DataLake.Abstractions.Datasets;

namespace DataLake.Internal;

/// <summary>
/// Baut Objektschlüssel im Hive-Stil: <c>&lt;prefix&gt;/&lt;dataset&gt;/&lt;partition&gt;/&lt;datei&gt;.parquet</c>.
/// </summary>
internal sealed class DataLakeObjectKeyBuilder
{
    private readonly string instanceId;
    private int sequence;

    public DataLakeObjectKeyBuilder(string instanceId)
    {
        this.instanceId = instanceId;
    }

    /// <summary>
    /// This is the first 8 hex characters of a GUID. It is short enough for file names, and
    /// collisions between instances are unlikely but not excluded.
    /// </summary>
    public static string CreateInstanceId() => Guid.NewGuid().ToString("N")[..8];

    public string DatasetPrefix(string pathPrefix, string datasetName) => Combine(pathPrefix, datasetName);

    public string PartitionPrefix(string pathPrefix, string datasetName, DataLakePartitionKey partition) =>
        Combine(pathPrefix, datasetName, partition.ToKeySegment());

    /// <summary>
    /// Schlüssel einer neuen Datei. Der Sequenzstempel sortiert die Dateien zeitlich und die Instanzkennung verhindert
    /// Kollisionen mit Dateien anderer Prozesse, ohne dass Schreiber einander abstimmen müssen.
    /// </summary>
    public string NewFileKey(string pathPrefix, string datasetName, DataLakePartitionKey partition, DateTime nowUtc)
    {
        // The sequence is atomic, so concurrent callers in one process never share a number. It is
        // not reset per second, so it also orders files written within the same timestamp.
        var sequenceNumber = Interlocked.Increment(ref sequence);
        // The timestamp is formatted as given. Callers must pass UTC for the trailing 'Z' to be
        // correct.
        var fileName = $"part-{nowUtc:yyyyMMdd'T'HHmmss'Z'}-{sequenceNumber:D6}-{instanceId}.parquet";

        return Combine(PartitionPrefix(pathPrefix, datasetName, partition), fileName);
    }

    private static string Combine(params string[] segments) =>
        string.Join('/', segments.Where(segment => !string.IsNullOrEmpty(segment)));
}
