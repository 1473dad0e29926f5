/*
 * Runs a background worker that keeps a PostgreSQL logical replication stream open and passes its
 * messages to the message processor. Each connection attempt runs inside the connection manager's
 * retry wrapper. It opens a replication connection, has the setup service drop the old slot and
 * rebuild the publication, creates the slot, starts a pgoutput stream for that publication, and
 * processes it until the stream ends or fails. Errors that escape the retry wrapper are logged,
 * and after the reconnection delay the outer loop starts over until the host cancels.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Common;
using DomainServices.Services.PostgreSQL.Interfaces;
using Npgsql.Replication;

namespace DomainServices.Services.PostgreSQL;

public class PostgresChangeListenerService : BackgroundService
{
    private readonly ILogger<PostgresChangeListenerService> _logger;
    private readonly PostgresReplicationConfiguration _configuration;
    private readonly IPostgresConnectionManager _connectionManager;
    private readonly IPostgresReplicationSetup _replicationSetup;
    private readonly IReplicationMessageProcessor _messageProcessor;
    private readonly IServiceProvider _serviceProvider;

    public PostgresChangeListenerService(
        ILogger<PostgresChangeListenerService> logger,
        IPostgresConnectionManager connectionManager,
        IPostgresReplicationSetup replicationSetup,
        IReplicationMessageProcessor messageProcessor,
        IServiceProvider serviceProvider,
        IConfiguration configuration)
    {
        _logger = logger;
        _connectionManager = connectionManager;
        _replicationSetup = replicationSetup;
        _messageProcessor = messageProcessor;
        _serviceProvider = serviceProvider;

        // The connection string is decrypted and paired with the instance name here in the same
        // way as in PostgresConnectionManager and PostgresReplicationSetup, so all three derive
        // identical slot and publication names.
        var connectionString = configuration.GetConnectionString("CoreEntitiesContext");
        connectionString = global::Common.EncryptionConnectionStringHelper.DecryptConnectionString(connectionString);

        var instance = configuration.GetValue<string>("DistributedSystemName");
        _configuration = PostgresReplicationConfiguration.Create(connectionString, instance);
    }

    protected override async Task ExecuteAsync(CancellationToken cancellationToken)
    {
        _logger.LogInformation("Starting PostgreSQL Change Listener Service");

        // When a session returns normally because the stream ended, the loop opens a fresh
        // connection.
        while (!cancellationToken.IsCancellationRequested)
        {
            try
            {
                await RunReplicationListenerAsync(cancellationToken);
            }
            catch (OperationCanceledException) when (cancellationToken.IsCancellationRequested)
            {
                _logger.LogInformation("PostgreSQL Change Listener Service was cancelled");
                break;
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error in PostgreSQL Change Listener Service. Will attempt to reconnect.");

                // Wait before reconnecting
                await Task.Delay(TimeSpan.FromMilliseconds(_configuration.ReconnectionDelayMs), cancellationToken);
            }
        }
    }

    private async Task RunReplicationListenerAsync(CancellationToken cancellationToken)
    {
        // Recoverable errors are retried inside the wrapper with backoff; only a non-recoverable
        // error or an exhausted retry count reaches the outer loop.
        await _connectionManager.ExecuteWithRetryAsync(async () =>
        {
            Npgsql.Replication.LogicalReplicationConnection? replicationConnection = null;

            try
            {
                _logger.LogInformation("Establishing PostgreSQL replication connection");

                // Create replication connection
                replicationConnection = await _connectionManager.CreateConnectionAsync(cancellationToken);

                // Cleanup stale replication resources and recreate the publication
                await _replicationSetup.CleanupAndInitializeAsync();

                // Create replication slot or use the existing one
                var slot = await _replicationSetup.CreateReplicationSlotAsync(replicationConnection, cancellationToken);

                // Start replication
                var options = new Npgsql.Replication.PgOutput.PgOutputReplicationOptions(
                    _configuration.PublicationName, Npgsql.Replication.PgOutput.PgOutputProtocolVersion.V1);

                var replicationStream = replicationConnection.StartReplication(
                    slot,
                    options,
                    cancellationToken);

                _logger.LogInformation("PostgreSQL replication connection established successfully");

                // Process replication messages
                await _messageProcessor.ProcessReplicationStreamAsync(
                    replicationStream,
                    replicationConnection,
                    _serviceProvider,
                    cancellationToken);
            }
            finally
            {
                // Null when CreateConnectionAsync itself threw, so nothing was opened.
                if (replicationConnection != null)
                {
                    await replicationConnection.DisposeAsync();
                    _logger.LogInformation("PostgreSQL replication connection closed");
                }
            }
        }, cancellationToken);
    }

    /// <summary>
    /// The base implementation cancels the token that ExecuteAsync observes.
    /// </summary>
    public override async Task StopAsync(CancellationToken cancellationToken)
    {
        _logger.LogInformation("Stopping PostgreSQL Change Listener Service");

        await base.StopAsync(cancellationToken);
    }
}
