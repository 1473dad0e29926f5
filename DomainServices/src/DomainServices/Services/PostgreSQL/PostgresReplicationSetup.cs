/*
 * Prepares the server for logical replication. CleanupAndInitializeAsync uses an ordinary
 * connection to drop the named replication slot, drop the publication and recreate it over the
 * tables the handler registry watches. CreateReplicationSlotAsync then creates the slot on the
 * replication connection, or reuses it by name if it already exists. The listener calls them in
 * that order for each session.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Npgsql;
using Npgsql.Replication;
using Npgsql.Replication.PgOutput;
using DomainServices.Interfaces.ChangeHandling;
using DomainServices.Services.PostgreSQL.Interfaces;

namespace DomainServices.Services.PostgreSQL;

public class PostgresReplicationSetup : IPostgresReplicationSetup
{
    private readonly PostgresReplicationConfiguration _configuration;
    private readonly IEntityChangeHandlerRegistry _handlerRegistry;
    private readonly ILogger<PostgresReplicationSetup> _logger;

    public PostgresReplicationSetup(
        IConfiguration configuration,
        IEntityChangeHandlerRegistry handlerRegistry,
        ILogger<PostgresReplicationSetup> logger)
    {
        // Same derivation as the other replication classes, so the slot and publication names
        // match theirs.
        var connectionString = configuration.GetConnectionString("CoreEntitiesContext");
        connectionString = global::Common.EncryptionConnectionStringHelper.DecryptConnectionString(connectionString);
        var instance = configuration.GetValue<string>("DistributedSystemName");
        _configuration = PostgresReplicationConfiguration.Create(connectionString, instance);
        _handlerRegistry = handlerRegistry;
        _logger = logger;
    }

    public async Task CleanupAndInitializeAsync()
    {
        // Use a regular connection for setup operations
        await using var conn = new NpgsqlConnection(_configuration.ConnectionString);
        await conn.OpenAsync();

        // Doubling any double quotes lets the name sit inside a double-quoted identifier in the
        // DDL below, where it cannot be passed as a parameter.
        var quotedPublicationName = _configuration.PublicationName.Replace("\"", "\"\"");

        // Drop existing replication slot if it exists
        try
        {
            // The slot name is passed as a parameter and cast to name.
            await using var dropSlotCmd = new NpgsqlCommand(
                "SELECT pg_drop_replication_slot(@slotName::name);", conn);
            dropSlotCmd.Parameters.AddWithValue("slotName", _configuration.SlotName);
            await dropSlotCmd.ExecuteNonQueryAsync();
            _logger.LogInformation("Dropped existing replication slot: {SlotName}", _configuration.SlotName);
        }
        catch (PostgresException ex) when (ex.SqlState == "42704") // undefined_object
        {
            // Slot doesn't exist, which is fine
            _logger.LogDebug("Replication slot {SlotName} did not exist", _configuration.SlotName);
        }

        // Remove stale publication to eliminate any risk of writing changes
        // that nobody will receive. A current publication is recreated later
        // in this method once all tables have been registered.
        try
        {
            await using var dropPubCmd = new NpgsqlCommand(
                $"DROP PUBLICATION IF EXISTS \"{quotedPublicationName}\";", conn);
            await dropPubCmd.ExecuteNonQueryAsync();
            _logger.LogDebug("Dropped existing publication: {PublicationName}", _configuration.PublicationName);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Failed to drop publication {PublicationName}", _configuration.PublicationName);
        }

        // Create the publication
        var tablesList = _handlerRegistry.BuildPublicationTablesList();

        // With no watched tables, the method returns without creating a publication under this
        // name.
        if (string.IsNullOrEmpty(tablesList))
        {
            _logger.LogWarning("No tables registered for replication");
            return;
        }

        // The table list is already quoted by BuildPublicationTablesList, so it is inserted
        // verbatim.
        await using var createPubCmd = new NpgsqlCommand($@"
            CREATE PUBLICATION ""{quotedPublicationName}"" 
            FOR TABLE {tablesList};", conn);
        await createPubCmd.ExecuteNonQueryAsync();
        _logger.LogInformation("Created publication: {PublicationName} for tables: {Tables}",
            _configuration.PublicationName, tablesList);
    }

    public async Task<PgOutputReplicationSlot> CreateReplicationSlotAsync(
        LogicalReplicationConnection replicationConnection,
        CancellationToken cancellationToken)
    {
        try
        {
            // The slot is permanent rather than temporary, and its initial snapshot is exported.
            var slot = await replicationConnection.CreatePgOutputReplicationSlot(
                _configuration.SlotName,
                temporarySlot: false,
                slotSnapshotInitMode: LogicalSlotSnapshotInitMode.Export,
                twoPhase: false,
                cancellationToken: cancellationToken);

            _logger.LogInformation("Created new replication slot: {SlotName}", _configuration.SlotName);
            return slot;
        }
        catch (PostgresException ex) when (ex.SqlState == "42710") // duplicate_object
        {
            _logger.LogInformation("Replication slot {SlotName} already exists, using existing", _configuration.SlotName);
            return new PgOutputReplicationSlot(_configuration.SlotName);
        }
    }
}
