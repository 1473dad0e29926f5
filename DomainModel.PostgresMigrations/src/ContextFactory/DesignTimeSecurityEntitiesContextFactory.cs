/*
 * Builds the Security database context for the EF Core design-time tools in the same way as the
 * Log factory, with provider setup from DesignTimeConfigurationHelper and command-line args
 * ignored.
 */
using DomainModel.PostgresMigrations;
using DomainModel.PostgresMigrations.ContextFactory;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Design;

namespace DomainModel.ContextFactory
{
    /// <summary>
    /// This class is required to configure Migrations for Security database
    /// </summary>
    public class DesignTimeSecurityEntitiesContextFactory : IDesignTimeDbContextFactory<SecurityEntitiesContext>
    {
        public SecurityEntitiesContext CreateDbContext(string[] args)
        {
            var dbContextConfigurationService = DesignTimeConfigurationHelper.GetDbProvider();
            // The second constructor argument is passed as null at design time.
            return new SecurityEntitiesContext(dbContextConfigurationService, null);
        }
    }
}
