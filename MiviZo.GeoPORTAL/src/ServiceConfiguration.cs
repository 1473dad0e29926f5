/*
 * Registers the GeoServer context factory and the GeoServer, security, setting, style, workspace,
 * layer and store services with scoped lifetime, and adds GeoServerSetupHostedService to run with
 * the host.
 */
using MiviZo.GeoPORTAL.GeoServerServices;
using MiviZo.GeoPORTAL.Services;
using Microsoft.Extensions.DependencyInjection;

namespace MiviZo.GeoPORTAL
{
    public static class ServiceConfiguration
    {
        public static void AddGeoPortalServices(this IServiceCollection services)
        {
            // Services resolved in one scope share this factory, but each CreateAsync call still
            // creates its own HttpClient.
            services.AddScoped<GeoServerContextFactory>();

            services.AddScoped<GeoServerService>();
            services.AddScoped<GeoServerSecurityService>();
            services.AddScoped<GeoServerSettingService>();

            services.AddScoped<StyleService>();
            services.AddScoped<WorkspaceService>();
            services.AddScoped<LayerService>();
            services.AddScoped<StoreService>();

            services.AddHostedService<GeoServerSetupHostedService>();
        }
    }
}
