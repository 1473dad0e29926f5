/*
 * Registers the mobile sync services: a singleton factory for CxCoreDbContext whose database
 * provider is picked from the connection string, the data processor services, and a scoped
 * IMobileSyncService. When the SQL Server branch is taken it also sets the static
 * CxCoreDbContext.GuidUpperCase flag, which is shared by every instance of that context.
 */
using System;
using Common;
using Common.Logging;
using BraneMex.CXMobile.Services.CXDatabase;
using BraneMex.CXMobile.Services.DataProcessors;
using MiviZo.Mobile.Services.Services;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Services.Mobile;

namespace MiviZo.Mobile.Services;

public static class ConfigureCxMobileServices
{
    public static void AddCxMobileServices(this IServiceCollection services, IConfiguration configuration)
    {
        services.AddDbContextFactory<CxCoreDbContext>((serviceProvider, options) =>
        {
            // This delegate runs when the factory's options are first resolved, not at
            // registration, so a missing CoreEntitiesContext value fails on first use of the
            // factory.
            var connectionStringConfiguration = new ConnectionStringConfiguration(configuration, serviceProvider.GetRequiredService<ILogger>());
            var connectionString = connectionStringConfiguration.CoreEntitiesContext;
            if (connectionString == null)
                throw new InvalidOperationException("Connection string 'CoreEntitiesContext' not found.");
            
            if (connectionString.StartsWith("Host=", StringComparison.OrdinalIgnoreCase)) // Assume PostgreSQL connection string starts with "Host="
            {
                options.UseNpgsql(connectionString, o => o.UseRelationalNulls(true));
            }
            else
            {
                options.UseSqlServer(connectionString);
                CxCoreDbContext.GuidUpperCase = true;
            }
        }, ServiceLifetime.Singleton);
        
        services.AddDataProcessorServices(configuration);
        
        // msync handler
        services.AddScoped<IMobileSyncService, MobileSyncService>();
    }
}
