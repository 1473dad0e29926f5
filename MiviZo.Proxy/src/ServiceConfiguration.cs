/*
 * Registers the reverse proxy with DbProxyConfigProvider as its config source. Both interface
 * factories return the same singleton, so a Reload call changes the config the proxy reads.
 */
namespace MiviZo.Proxy
{
    using Microsoft.Extensions.Configuration;
    using Microsoft.Extensions.DependencyInjection;
    using Yarp.ReverseProxy.Configuration;

    public static class ServiceConfiguration
    {
        public static IServiceCollection AddGeoServerProxy(
            this IServiceCollection services,
            IConfiguration configuration)
        {
            services.AddReverseProxy();

            // Register one singleton instance and expose it through both interfaces.
            services.AddSingleton<DbProxyConfigProvider>();
            services.AddSingleton<IProxyConfigProvider>(sp => sp.GetRequiredService<DbProxyConfigProvider>());
            services.AddSingleton<IProxyReload>(sp => sp.GetRequiredService<DbProxyConfigProvider>());

            return services;
        }
    }
}
