using DomainModel.Common;
using DomainModel.PostgresMigrations.ContextFactory;
using Microsoft.EntityFrameworkCore.Design;

namespace DomainModel.ContextFactory;

/// <summary>
/// Design-time factory for LogEntitiesContext.
/// Used by EF Core tools (migrations, database update) when no DI container is available.
/// Connection settings are read from CommandXSettings.json.
/// </summary>
public class DesignTimeLogEntitiesContextFactory : IDesignTimeDbContextFactory<LogEntitiesContext>
{
    public DesignTimeLogEntitiesContextFactory()
    {
    }

    public DesignTimeLogEntitiesContextFactory(IDbContextConfigurationService configurationService)
    {
    }

    /// <summary>
    /// Reads CommandXSettings.json from the working folder on every call and throws
    /// FileNotFoundException when it is not there.
    /// </summary>
    public LogEntitiesContext CreateDbContext(string[] args)
    {
        var dbProvider = DesignTimeConfigurationHelper.GetDbProvider();
        return new LogEntitiesContext(dbProvider);
    }
}
