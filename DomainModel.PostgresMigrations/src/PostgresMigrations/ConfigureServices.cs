/*
 * Registers the PostgreSQL implementations for context configuration and SQL operations, plus a
 * change-listening pipeline of scoped connection, replication setup and message processing
 * services, driven by a hosted PostgresChangeListenerService.
 */
using Common.Database;
using DomainModel.Common;
using DomainServices.Services.PostgreSQL;
using DomainServices.Services.PostgreSQL.Interfaces;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace DomainModel.PostgresMigrations
{
    public static class ConfigureServices
    {
        /// <summary>
        /// Returns the same collection so registration calls can be chained.
        /// </summary>
        public static IServiceCollection UseDbPostgres(this IServiceCollection services, IConfiguration configuration)
        {
            // One configuration service instance is shared by every scope.
            services.AddSingleton<IDbContextConfigurationService, DbContextConfigurationServicePostgres>();
            services.AddScoped<IDatabaseOperationsSqlProvider, PostgreSqlOperationsSqlProvider>();
            RegisterPgChangeHandler(services);
            return services;
        }

        private static void RegisterPgChangeHandler(IServiceCollection services)
        {
            services.AddScoped<IPostgresConnectionManager, PostgresConnectionManager>();
            services.AddScoped<IPostgresReplicationSetup, PostgresReplicationSetup>();
            services.AddScoped<IReplicationMessageProcessor, ReplicationMessageProcessor>();
            // Hosted services live as singletons, so the scoped services above cannot be injected
            // into it directly and need a scope.
            services.AddHostedService<PostgresChangeListenerService>();
        }
    }
}
