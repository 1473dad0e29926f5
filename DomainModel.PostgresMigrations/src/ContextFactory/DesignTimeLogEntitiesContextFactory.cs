/*
 * Builds the Log database context for the EF Core design-time tools, which find
 * IDesignTimeDbContextFactory implementations when creating migrations; the provider setup comes
 * from DesignTimeConfigurationHelper and command-line args are ignored.
 */
using DomainModel.PostgresMigrations;
using DomainModel.PostgresMigrations.ContextFactory;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Design;

namespace DomainModel.ContextFactory
{
    /// <summary>
    /// This class is required to configure Migrations for Log database
    /// </summary>
    public class DesignTimeLogEntitiesContextFactory : IDesignTimeDbContextFactory<LogEntitiesContext>
    {
        public LogEntitiesContext CreateDbContext(string[] args)
        {
            var dbContextConfigurationService = DesignTimeConfigurationHelper.GetDbProvider();
            return new LogEntitiesContext(dbContextConfigurationService);
        }
    }
}
