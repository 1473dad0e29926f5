/*
 * Opens PostgreSQL connections and runs operations under a bounded, exponentially backed-off retry
 * policy. Replication settings are derived from the configured connection string and instance
 * name. Exceptions are sorted into recoverable ones, which are retried after a delay, and others,
 * which propagate at once. Cancellation of the caller's token is always rethrown without a retry.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Npgsql;
using Npgsql.Replication;
using DomainServices.Services.PostgreSQL.Interfaces;

namespace DomainServices.Services.PostgreSQL;

public class PostgresConnectionManager : IPostgresConnectionManager
{
    private readonly PostgresReplicationConfiguration _configuration;
    private readonly ILogger<PostgresConnectionManager> _logger;

    public PostgresConnectionManager(
        IConfiguration configuration,
        ILogger<PostgresConnectionManager> logger)
    {
        // Same derivation as in the listener and setup classes, so retry limits and the connection
        // string agree across them.
        var connectionString = configuration.GetConnectionString("CoreEntitiesContext");
        connectionString = global::Common.EncryptionConnectionStringHelper.DecryptConnectionString(connectionString);

        var instance = configuration.GetValue<string>("DistributedSystemName");
        _configuration = PostgresReplicationConfiguration.Create(connectionString, instance);
        _logger = logger;
    }

    /// <summary>
    /// The returned connection is already open; the caller owns it and must dispose it.
    /// </summary>
    public async Task<LogicalReplicationConnection> CreateConnectionAsync(CancellationToken cancellationToken)
    {
        var connection = new LogicalReplicationConnection(_configuration.ConnectionString);
        await connection.Open(cancellationToken);
        return connection;
    }

    /// <summary>
    /// Uses an ordinary connection, not a replication connection; any failure is logged and
    /// reported as false rather than thrown.
    /// </summary>
    public async Task<bool> TestConnectionAsync(CancellationToken cancellationToken)
    {
        try
        {
            using var connection = new NpgsqlConnection(_configuration.ConnectionString);
            await connection.OpenAsync(cancellationToken);
            return true;
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Connection test failed");
            return false;
        }
    }

    /// <summary>
    /// With the default MaxRetryAttempts of 10 the operation runs at most 11 times, waiting 1000,
    /// 2000, 4000 ms and so on, with each wait capped at 30000 ms.
    /// </summary>
    public async Task<T> ExecuteWithRetryAsync<T>(
        Func<Task<T>> operation,
        CancellationToken cancellationToken)
    {
        var retryCount = 0;

        while (retryCount <= _configuration.MaxRetryAttempts)
        {
            try
            {
                return await operation();
            }
            catch (OperationCanceledException) when (cancellationToken.IsCancellationRequested)
            {
                // Don't retry on cancellation
                throw;
            }
            catch (Exception ex) when (IsRecoverableException(ex))
            {
                retryCount++;
                var delay = _configuration.CalculateRetryDelay(retryCount);

                _logger.LogWarning(ex,
                    "Operation failed (attempt {Attempt}/{MaxAttempts}). Retrying in {Delay}ms",
                    retryCount, _configuration.MaxRetryAttempts + 1, delay);

                // After the 11th failure retryCount is 11, which exceeds 10, so the last exception
                // is wrapped and thrown and no further delay is taken.
                if (retryCount > _configuration.MaxRetryAttempts)
                {
                    _logger.LogError("Max retry attempts ({MaxAttempts}) reached for operation",
                        _configuration.MaxRetryAttempts);
                    throw new InvalidOperationException($"Operation failed after {_configuration.MaxRetryAttempts} retry attempts", ex);
                }

                // Passing the token lets shutdown interrupt the backoff wait.
                await Task.Delay(delay, cancellationToken);
            }
        }

        // This shouldn't be reached due to the retry loop structure above
        throw new InvalidOperationException("Should not reach this point");
    }

    public async Task ExecuteWithRetryAsync(
        Func<Task> operation,
        CancellationToken cancellationToken)
    {
        // Adapts a task with no result to the generic overload by returning a dummy value.
        await ExecuteWithRetryAsync(async () =>
        {
            await operation();
            return true;
        }, cancellationToken);
    }

    /// <summary>
    /// The InvalidOperationException case matches only messages that contain the lowercase word
    /// "connection", because Contains compares case-sensitively.
    /// </summary>
    private static bool IsRecoverableException(Exception ex)
    {
        return ex switch
        {
            NpgsqlException npgsqlEx => IsRecoverableNpgsqlException(npgsqlEx),
            SocketException => true, // Network issues are usually recoverable
            TimeoutException => true, // Timeouts are usually recoverable
            InvalidOperationException { Message: { } msg } when msg.Contains("connection") => true,
            _ => false
        };
    }

    /// <summary>
    /// Any SqlState outside this list, including null, counts as non-recoverable.
    /// </summary>
    private static bool IsRecoverableNpgsqlException(NpgsqlException ex)
    {
        // Connection-related SQL states that are typically recoverable
        return ex.SqlState switch
        {
            // Connection Exception - these are typically network/connectivity issues
            "08000" or // Connection Exception
            "08003" or // Connection Does Not Exist
            "08006" or // Connection Failure
            "08001" or // Unable to Connect
            "08004" or // Connection Rejection
            "08007" or // Transaction Resolution Unknown

            // Class 53 — Insufficient Resources
            "53300" or

            // Class 57 — Operator Intervention
            "57P01" or // admin_shutdown == Administrator Shutdown
            "57P02" or // crash_shutdown == Crash Shutdown
            "57P03" // cannot_connect_now == Cannot Connect Now
                => true,
            _ => false
        };
    }
}
