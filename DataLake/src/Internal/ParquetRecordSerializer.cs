using Parquet.Serialization;

namespace DataLake.Internal;

/// <summary>
/// Schreibt Datensätze als Parquet in einen Speicherstrom, der auf den Anfang zurückgesetzt zurückgegeben wird.
/// </summary>
internal static class ParquetRecordSerializer
{
    public static async Task<MemoryStream> SerializeAsync<TRecord>(IReadOnlyList<TRecord> records, CancellationToken cancellationToken)
        where TRecord : class, new()
    {
        var stream = new MemoryStream();
        await ParquetSerializer.SerializeAsync(records, stream, cancellationToken: cancellationToken);
        // The position is rewound so the caller can upload from the start. The caller owns the
        // stream and must dispose it.
        stream.Position = 0;
        return stream;
    }
}
