using System.Reflection;
using DomainModel;
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;

namespace Backend.Tests.DomainModel;

/// <summary>
/// Applies the PostgreSQL migrations (assembly DomainModel.PostgresMigrations) to an empty
/// PostgreSQL database, the way DatabaseMigrationService does at start, and reads one row of every
/// entity as a job's query does: a table or column that the model maps and the migrations lack fails.
/// </summary>
public class PostgresMigrationsTests
{
    /// <summary>
    /// Reached by the security, site and synchronization configuration contexts only through
    /// navigations that no job follows; DataEntitiesContext reads them (see README).
    /// </summary>
    private static readonly Type[] NotReadThroughCoreSideContexts =
        [typeof(AwareMapping), typeof(MaterialRequest), typeof(OrderedMaterial), typeof(PredefinedMaterial), typeof(Stock)];

    [Fact]
    public void Migrations_apply_to_an_empty_database_and_every_entity_reads()
    {
        using var database = new PostgresTestDatabase();
        var configuration = database.CreateConfigurationService();

        using (var context = new DataEntitiesContext(configuration))
        {
            Assert.NotEmpty(context.Database.GetMigrations());

            context.Database.Migrate();

            Assert.Empty(context.Database.GetPendingMigrations());
            AssertEveryEntityReads(context);
        }

        using (var context = new LogEntitiesContext(configuration))
        {
            context.Database.Migrate();

            Assert.Empty(context.Database.GetPendingMigrations());
            AssertEveryEntityReads(context);
        }

        foreach (var name in new[] { nameof(SecurityEntitiesContext), nameof(SiteEntitiesContext), nameof(SynchronizationConfigurationContext) })
        {
            using var context = DbContextModelTests.Create(name, configuration);
            AssertEveryEntityReads(context, NotReadThroughCoreSideContexts);
        }
    }

    private static void AssertEveryEntityReads(DbContext context, params Type[] notRead)
    {
        var read = typeof(PostgresMigrationsTests).GetMethod(nameof(ReadOne), BindingFlags.NonPublic | BindingFlags.Static);
        var failures = new List<string>();
        foreach (var entityType in context.Model.GetEntityTypes().Where(e => !e.IsOwned() && !notRead.Contains(e.ClrType)))
        {
            try
            {
                read.MakeGenericMethod(entityType.ClrType).Invoke(null, [context, entityType.HasSharedClrType ? entityType.Name : null]);
            }
            catch (TargetInvocationException e)
            {
                failures.Add($"{context.GetType().Name} {entityType.DisplayName()}: {e.InnerException.Message}");
            }
        }

        Assert.Empty(failures);
    }

    private static void ReadOne<T>(DbContext context, string sharedTypeName) where T : class =>
        (sharedTypeName == null ? context.Set<T>() : context.Set<T>(sharedTypeName)).Take(1).ToList();
}
