using DomainModel.Common;
using DomainModel.PostgresMigrations.ContextFactory;
using Microsoft.EntityFrameworkCore.Design;

namespace DomainModel.ContextFactory;

/// <summary>
/// Design-time factory for SecurityEntitiesContext.
/// Used by EF Core tools (migrations, database update) when no DI container is available.
/// Connection settings are read from CommandXSettings.json.
/// </summary>
public class DesignTimeSecurityEntitiesContextFactory : IDesignTimeDbContextFactory<SecurityEntitiesContext>
{
    public SecurityEntitiesContext CreateDbContext(string[] args)
    {
        // Uses the same settings helper as the other design-time factories, so they all target the
        // configured database.
        var dbProvider = DesignTimeConfigurationHelper.GetDbProvider();
        return new SecurityEntitiesContext(dbProvider);
    }
}
