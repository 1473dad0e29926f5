using DomainModel;
using Microsoft.EntityFrameworkCore;

namespace Backend.Tests.DomainModel;

/// <summary>
/// Applies the PostgreSQL migrations (assembly DomainModel.PostgresMigrations) to an empty
/// PostgreSQL database, the way DatabaseMigrationService does at start.
/// </summary>
public class PostgresMigrationsTests
{
    [Fact]
    public void Migrations_apply_to_an_empty_database()
    {
        using var database = new PostgresTestDatabase();
        var configuration = database.CreateConfigurationService();

        using (var context = new DataEntitiesContext(configuration))
        {
            Assert.NotEmpty(context.Database.GetMigrations());

            context.Database.Migrate();

            Assert.Empty(context.Database.GetPendingMigrations());
        }

        using (var context = new LogEntitiesContext(configuration))
        {
            context.Database.Migrate();

            Assert.Empty(context.Database.GetPendingMigrations());
        }
    }
}
