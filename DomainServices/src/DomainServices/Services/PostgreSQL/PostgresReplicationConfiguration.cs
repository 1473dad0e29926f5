/*
 * Holds the replication connection string, the derived slot and publication names, and the fixed
 * retry and reconnect timings. Create derives the names from the database name and an optional
 * instance suffix, so services given the same configuration agree on them.
 */
using System;
using Npgsql;

namespace DomainServices.Services.PostgreSQL;

public class PostgresReplicationConfiguration
{
    public string ConnectionString { get; }
    public string SlotName { get; }
    public string PublicationName { get; }
    /// <summary>
    /// These timings have no setters and are never changed after construction.
    /// </summary>
    public int MaxRetryAttempts { get; } = 10;
    public int BaseRetryDelayMs { get; } = 1000;
    public int MaxRetryDelayMs { get; } = 30000;
    public int ReconnectionDelayMs { get; } = 5000;

    public PostgresReplicationConfiguration(string connectionString, string slotName, string publicationName)
    {
        ConnectionString = connectionString ?? throw new ArgumentNullException(nameof(connectionString));
        SlotName = slotName ?? throw new ArgumentNullException(nameof(slotName));
        PublicationName = publicationName ?? throw new ArgumentNullException(nameof(publicationName));
    }

    public static PostgresReplicationConfiguration Create(string connectionString, string? instance)
    {
        if (string.IsNullOrWhiteSpace(connectionString))
            throw new ArgumentNullException(nameof(connectionString));

        var builder = new NpgsqlConnectionStringBuilder(connectionString);
        // Falls back to a fixed database name when the connection string names none.
        var dbName = builder.Database ?? "cx5";
        // Example: database "Core-DB.Main" with instance "Node 1" yields slot
        // cx5_core_db_main_replication_slot_node_1 and publication
        // cx5_core_db_main_changes_node_1.
        var normalized = dbName.ToLowerInvariant()
            .Replace("-", "_")
            .Replace(" ", "_")
            .Replace(".", "_");
        var normalizedInstance = instance?.ToLowerInvariant()
            .Replace("-", "_")
            .Replace(" ", "_")
            .Replace(".", "_");
        // A null, empty or whitespace instance drops the suffix entirely.
        var slotName = string.IsNullOrWhiteSpace(normalizedInstance)
            ? $"cx5_{normalized}_replication_slot"
            : $"cx5_{normalized}_replication_slot_{normalizedInstance}";
        var publicationName = string.IsNullOrWhiteSpace(normalizedInstance)
            ? $"cx5_{normalized}_changes"
            : $"cx5_{normalized}_changes_{normalizedInstance}";

        return new PostgresReplicationConfiguration(connectionString, slotName.ToLower(), publicationName.ToLower());
    }

    public int CalculateRetryDelay(int retryCount)
    {
        // Retry 1 waits 1000 ms, retry 2 waits 2000 ms and retry 5 waits 16000 ms; retry 6 would
        // be 32000 ms and is capped to 30000 ms.
        var delay = Math.Min(BaseRetryDelayMs * Math.Pow(2, retryCount - 1), MaxRetryDelayMs);
        return (int)delay;
    }
}
