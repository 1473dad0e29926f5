using DataLake.Abstractions.Configuration;
using DataLake.Providers.S3.Configuration;
using DomainServices.Services.Resources.ResourceTracking;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Options;

namespace MiviZo.DataLakeConfiguration;

/// <summary>
/// Erstatter lake-konfigurasjonens appsettings-backede IOptionsMonitor med versjoner som soker
/// fra databasen, og matcher endringsvarselet med en monitorinstans per konfigurasjonstype.
/// </summary>
public static class DataLakeDatabaseConfigurationServiceCollectionExtensions
{
    /// <summary>
    /// Maa kalles etter tilknyttede tjenesters registrering, slik at monitorene vinner IOptionsMonitor-plassen.
    /// </summary>
    public static IServiceCollection AddDatabaseBackedDataLakeConfiguration(this IServiceCollection services)
    {
        // Removing the earlier registrations first keeps appsettings-backed monitors from being
        // resolved instead of these.
        services.RemoveAll<IOptionsMonitor<DataLakeOptions>>();
        services.RemoveAll<IOptionsMonitor<S3DataLakeConfiguration>>();
        services.RemoveAll<IOptionsMonitor<ResourceTrackingOptions>>();

        // Singletons, so each options type has one monitor and one change subscription for the
        // life of the container.
        services.AddSingleton<IOptionsMonitor<DataLakeOptions>, DataLakeOptionsDatabaseMonitor>();
        services.AddSingleton<IOptionsMonitor<S3DataLakeConfiguration>, S3DataLakeConfigurationDatabaseMonitor>();
        services.AddSingleton<IOptionsMonitor<ResourceTrackingOptions>, ResourceTrackingOptionsDatabaseMonitor>();

        return services;
    }
}
