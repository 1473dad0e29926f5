using Common;
using DomainModel;
using DomainModel.Common;
using DomainModel.Entitites;
using DomainModel.Interceptors;
using DomainModel.LogEntities;
using DomainModel.Migrations.SqlServer;
using DomainModel.PostgresMigrations;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Moq;
using Npgsql;

namespace Backend.Tests.DomainModel;

/// <summary>
/// Builds the contexts' models without touching a database: the connection strings name no
/// reachable server.
/// </summary>
public class DbContextModelTests
{
    private const string PostgresConnectionString = "Host=127.0.0.1;Database=not_used";
    private const string SqlServerConnectionString = "Server=127.0.0.1;Database=not_used;TrustServerCertificate=True";

    private static IDbContextConfigurationService Postgres() =>
        new DbContextConfigurationServicePostgres(null, new TestConnectionStrings(PostgresConnectionString, DatabaseProvider.PostgreSQL));

    private static IDbContextConfigurationService SqlServer() =>
        new DbContextConfigurationServiceSqlServer(null, new TestConnectionStrings(SqlServerConnectionString, DatabaseProvider.SqlServer));

    public static TheoryData<string> ContextNames => new()
    {
        nameof(DataEntitiesContext),
        nameof(SecurityEntitiesContext),
        nameof(SiteEntitiesContext),
        nameof(LogEntitiesContext),
        nameof(SynchronizationConfigurationContext),
    };

    internal static DbContext Create(string name, IDbContextConfigurationService configuration) => name switch
    {
        nameof(DataEntitiesContext) => new DataEntitiesContext(configuration),
        nameof(SecurityEntitiesContext) => new SecurityEntitiesContext(configuration, null),
        nameof(SiteEntitiesContext) => new SiteEntitiesContext(configuration, null),
        nameof(LogEntitiesContext) => new LogEntitiesContext(configuration),
        nameof(SynchronizationConfigurationContext) => new SynchronizationConfigurationContext(configuration, null),
        _ => throw new ArgumentOutOfRangeException(nameof(name)),
    };

    [Theory]
    [MemberData(nameof(ContextNames))]
    public void Postgres_model_builds_and_migrations_come_from_the_postgres_assembly(string contextName)
    {
        using var context = Create(contextName, Postgres());

        var model = context.GetService<IDesignTimeModel>().Model;

        Assert.NotEmpty(model.GetEntityTypes());
        Assert.Equal("DomainModel.PostgresMigrations", context.GetService<IMigrationsAssembly>().Assembly.GetName().Name);
    }

    [Fact]
    public void Postgres_data_model_lives_in_public_schema_with_postgres_defaults()
    {
        using var context = new DataEntitiesContext(Postgres());

        var model = context.GetService<IDesignTimeModel>().Model;
        var mission = model.FindEntityType(typeof(Mission));

        Assert.Equal("public", model.GetDefaultSchema());
        Assert.Equal("gen_random_uuid()", mission.FindProperty(nameof(Mission.Id)).GetDefaultValueSql());
        Assert.Equal("now() at time zone 'utc'", mission.FindProperty(nameof(Mission.DateCreated)).GetDefaultValueSql());
    }

    [Fact]
    public void Log_entry_key_default_follows_the_configured_provider()
    {
        using var postgres = new LogEntitiesContext(Postgres());
        using var sqlServer = new LogEntitiesContext(SqlServer());

        Assert.Equal("gen_random_uuid()", postgres.Model.FindEntityType(typeof(LogEntry)).FindProperty(nameof(LogEntry.Id)).GetDefaultValueSql());
        Assert.Equal("NEWID()", sqlServer.Model.FindEntityType(typeof(LogEntry)).FindProperty(nameof(LogEntry.Id)).GetDefaultValueSql());
    }

    [Fact]
    public void Context_reports_the_configured_provider_and_builds_its_parameters()
    {
        using var postgres = new LogEntitiesContext(Postgres());
        using var sqlServer = new LogEntitiesContext(SqlServer());

        Assert.Equal(DatabaseProvider.PostgreSQL, postgres.DatabaseProvider);
        Assert.Equal(DatabaseProvider.SqlServer, sqlServer.DatabaseProvider);
        Assert.IsType<NpgsqlParameter>(postgres.GetParameter("@id", 1));
        Assert.IsType<SqlParameter>(sqlServer.GetParameter("@id", 1));
    }

    [Fact]
    public void Sql_server_migrations_stay_in_the_main_library()
    {
        using var context = new DataEntitiesContext(SqlServer());

        Assert.Equal(typeof(DataEntitiesContext).Assembly, context.GetService<IMigrationsAssembly>().Assembly);
        Assert.Contains(context.Database.GetMigrations(), id => id.EndsWith("_CreateDatabaseSchema"));
    }

    [Fact]
    public async Task Quick_connection_open_after_a_slow_first_one_is_not_logged_as_long_running()
    {
        var logger = new Mock<global::Common.Logging.ILogger>();
        var interceptor = new ConnectionInterceptor(logger.Object);
        using var connection = new NpgsqlConnection(PostgresConnectionString);

        await Task.Delay(600);
        interceptor.ConnectionOpened(connection, null);
        interceptor.ConnectionOpened(connection, null);

        logger.Verify(l => l.Performance(It.IsAny<string>()), Times.Once);
    }
}
