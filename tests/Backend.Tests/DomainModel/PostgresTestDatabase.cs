using Common;
using Common.Interfaces;
using DomainModel.PostgresMigrations;
using Npgsql;

namespace Backend.Tests.DomainModel;

/// <summary>
/// Connection settings for the DomainModel tests: the PostgreSQL server comes from the TEST_PG
/// environment variable (default Host=127.0.0.1;Username=postgres); each test database is created
/// empty under a fresh name and dropped again on dispose.
/// </summary>
internal sealed class PostgresTestDatabase : IDisposable
{
    private static string ServerConnectionString =>
        Environment.GetEnvironmentVariable("TEST_PG") is { Length: > 0 } value ? value : "Host=127.0.0.1;Username=postgres";

    public string Name { get; } = "dm_test_" + Guid.NewGuid().ToString("N");

    public string ConnectionString { get; }

    public PostgresTestDatabase()
    {
        using (var connection = new NpgsqlConnection(ServerConnectionString))
        {
            connection.Open();
            using var command = new NpgsqlCommand($"CREATE DATABASE \"{Name}\"", connection);
            command.ExecuteNonQuery();
        }

        ConnectionString = new NpgsqlConnectionStringBuilder(ServerConnectionString) { Database = Name, Pooling = false }.ConnectionString;
    }

    public DbContextConfigurationServicePostgres CreateConfigurationService() =>
        new(null, new TestConnectionStrings(ConnectionString, DatabaseProvider.PostgreSQL));

    public void Dispose()
    {
        NpgsqlConnection.ClearAllPools();
        using var connection = new NpgsqlConnection(ServerConnectionString);
        connection.Open();
        using var command = new NpgsqlCommand($"DROP DATABASE IF EXISTS \"{Name}\" WITH (FORCE)", connection);
        command.ExecuteNonQuery();
    }
}

/// <summary>
/// The same connection string for the core and the log contexts.
/// </summary>
internal sealed class TestConnectionStrings(string connectionString, DatabaseProvider provider) : IConnectionStringConfiguration
{
    public string CoreEntitiesContext => connectionString;
    public string DocumentArchiveContext => connectionString;
    public string LogEntitiesContext => connectionString;
    public bool UseDbInterceptorsForPerformanceLogging => false;
    public bool IsDistributedSystem => false;
    public string DistributedServerName => null;
    public DatabaseProvider DatabaseProvider => provider;
}
