using System.Linq;
using BraneMex.CXMobile.Services.DeviceSync.Services.DataProcessors;
using Microsoft.Extensions.DependencyInjection;

namespace BraneMex.CXMobile.Services.DeviceSync.Services;

internal static class ProcessorServiceExtensions
{
    /// <summary>
    /// When resolveServices is false only the catch-all is registered, so resolving any matched
    /// processor type by its concrete type fails.
    /// </summary>
    internal static IServiceCollection AddProcessors(this IServiceCollection services, bool resolveServices)
    {
        // Register all processors as transient services
        if (!resolveServices)
        {
            services.AddSingleton<ProcessorFactory>();
            services.AddTransient<ISyncDataProcessor, UnhandledRecordProcessor>();
            return services;
        }

        // Registers every concrete processor by its own type, which is how the factory resolves
        // them.
        foreach (var processorType in typeof(ISyncDataProcessor).Assembly
                 .GetTypes()
                 .Where(t => typeof(ISyncDataProcessor).IsAssignableFrom(t) && !t.IsInterface && !t.IsAbstract))
            services.AddTransient(processorType);

        services.AddSingleton<ProcessorFactory>();
        return services;
    }
}
