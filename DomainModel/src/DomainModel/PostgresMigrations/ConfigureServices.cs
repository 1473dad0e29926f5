/*
 * Registers the SQL Server implementations of the database configuration and SQL operations
 * services with dependency injection.
 */
using Common.Database;
using DomainModel.Common;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace DomainModel.PostgresMigrations;

public static class ConfigureServices
{
    public static IServiceCollection UseDbSqlServer(this IServiceCollection services, IConfiguration configuration)
    {
        // One configuration service instance is shared application-wide, while the operations
        // provider below is created once per scope.
        services.AddSingleton<IDbContextConfigurationService, Migrations.SqlServer.DbContextConfigurationServiceSqlServer>();
        services.AddScoped<IDatabaseOperationsSqlProvider, Migrations.SqlServer.SqlServerOperationsSqlProvider>();
        return services;
    }
}
