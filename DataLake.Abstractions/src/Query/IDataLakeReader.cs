/*
 * Streams records matching a query asynchronously, with cancellation through the token.
 */
namespace DataLake.Abstractions.Query;

public interface IDataLakeReader<out TRecord>
    where TRecord : class
{
    IAsyncEnumerable<TRecord> ReadAsync(DataLakeQuery query, CancellationToken cancellationToken = default);
}
