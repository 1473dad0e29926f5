using Npgsql.Replication;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace DomainServices.Services.PostgreSQL.Interfaces
{
    /// <summary>
    /// Manages PostgreSQL logical replication connections and related operations.
    /// </summary>
    /// <remarks>This interface defines methods for establishing and maintaining connections to a PostgreSQL
    /// logical replication stream and for executing operations with built-in retry logic for transient connection
    /// failures. All methods that interact with the database are asynchronous and support cancellation via a <see
    /// cref="CancellationToken"/>. Implementations is expected to handle connection setup, retry policies, and error
    /// handling as appropriate for the target environment.</remarks>
    public interface IPostgresConnectionManager
    {
        /// <summary>
        /// Asynchronously creates and returns a new logical replication connection.
        /// </summary>
        /// <param name="cancellationToken">A token to cancel the asynchronous operation.</param>
        /// <returns>A task that represents the asynchronous operation. The task result contains the newly created
        /// LogicalReplicationConnection instance.</returns>
        Task<LogicalReplicationConnection> CreateConnectionAsync(CancellationToken cancellationToken);
        
        /// <summary>
        /// Asynchronously tests whether a connection can be established to the replication stream.
        /// </summary>
        /// <param name="cancellationToken">A token to cancel the asynchronous operation.</param>
        /// <returns>A task that represents the asynchronous operation. True if the connection test succeeds; otherwise, false.</returns>
        Task<bool> TestConnectionAsync(CancellationToken cancellationToken);
        
        /// <summary>
        /// Executes the specified asynchronous operation with retry logic, returning the result of the operation.
        /// </summary>
        /// <remarks>This method will automatically retry the operation if a database connection failure
        /// occurs,  up to the maximum number of attempts or until cancellation is requested. If the operation fails due
        /// to a non-transient error, the exception is thrown immediately.</remarks>
        /// <typeparam name="T">The type of the result returned by the asynchronous operation.</typeparam>
        /// <param name="operation">The asynchronous operation to execute. Cannot be null.</param>
        /// <param name="cancellationToken">A token to monitor for cancellation requests. Cancelling the token aborts the operation and any pending
        /// retries.</param>
        /// <returns>A task that represents the asynchronous operation. The task result contains the value returned by the
        /// operation.</returns>
        Task<T> ExecuteWithRetryAsync<T>(Func<Task<T>> operation, CancellationToken cancellationToken);
        
        /// <summary>
        /// Executes the specified asynchronous operation with retry logic, ensuring resilience against transient
        /// failures.
        /// </summary>
        /// <remarks>If the operation fails due to a transient database connection error, the method will
        /// automatically retry the operation according to the configured retry policy. The cancellationToken allows the
        /// caller to cancel the operation, including any pending retries.</remarks>
        /// <param name="operation">A delegate that represents the asynchronous operation to execute. Must not be null.</param>
        /// <param name="cancellationToken">A cancellation token that can be used to cancel the operation before or during execution.</param>
        /// <returns>A task that represents the asynchronous operation with retry logic applied.</returns>
        Task ExecuteWithRetryAsync(Func<Task> operation, CancellationToken cancellationToken);
    }
}
