using DomainModel.PostgresMigrations.ContextFactory;
using Microsoft.EntityFrameworkCore.Design;
using Microsoft.EntityFrameworkCore;
using DomainModel.Common;

namespace DomainModel.PostgresMigrations.ContextFactory;

/// <summary>
/// Design-time factory for DataEntitiesContext.
/// Used by EF Core tools (migrations, database update) when no DI container is available.
/// Connection settings are read from CommandXSettings.json.
/// </summary>
public class DesignTimeDataEntitiesContextFactory : IDesignTimeDbContextFactory<DataEntitiesContext>
{
    /// <summary>
    /// Creates a new DataEntitiesContext instance with a provider-specific DbContextConfigurationService.
    /// </summary>
    public DataEntitiesContext CreateDbContext(string[] args)
    {
        // Settings are read when the tools request the context, so edits to CommandXSettings.json
        // apply on the next command without rebuilding.
        var dbProvider = DesignTimeConfigurationHelper.GetDbProvider();
        return new DataEntitiesContext(dbProvider);
    }
}
