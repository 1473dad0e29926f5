/*
 * Registers the provider as a singleton so loaded interpreters are shared across requests, the
 * service once per scope, and AutoMapper profiles from this assembly.
 */
using MiviZo.SymbolBuilder.Services;
using Microsoft.Extensions.DependencyInjection;

namespace MiviZo.SymbolBuilder
{
    public static class SymbolBuilderServicesConfiguration
    {
        public static IServiceCollection AddSymbolBuilder(this IServiceCollection services)
        {
            services.AddSingleton<ISymbolBuilderProvider, SymbolBuilderProvider>();
            services.AddScoped<ISymbolBuilderService, SymbolBuilderService>();

            services.AddAutoMapper(typeof(SymbolBuilderServicesConfiguration).Assembly);

            return services;
        }
    }
}
