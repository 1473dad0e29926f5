/*
 * Registers the rescue client as transient, so every resolution builds a new instance with its own
 * constructor dependencies.
 */
using Microsoft.Extensions.DependencyInjection;

namespace MiviZo.SmartSenseRescueClient
{
    public static class ServiceConfiguration
    {
        public static void AddSmartSenseRescueClient(this IServiceCollection services)
        {
            services.AddTransient<ISmartSenseRescueClient, SmartSenseRescueClient>();
        }
    }
}
