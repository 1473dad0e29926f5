/*
 * Registers the connection-string configuration interface with its implementation in the
 * dependency injection container.
 */
using Common;
using Common.Interfaces;
using Microsoft.Extensions.DependencyInjection;

namespace DomainServices.ServicesConfiguration;

public static partial class ServiceConfiguration
{
    public static void AddCommonConfiguration(this IServiceCollection services)
    {
        // Scoped lifetime means each DI scope gets one shared instance.
        services.AddScoped<IConnectionStringConfiguration, ConnectionStringConfiguration>();

    }
}
