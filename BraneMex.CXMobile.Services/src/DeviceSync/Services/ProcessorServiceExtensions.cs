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
            services.AddTransient<UnhandledRecordProcessor>();
            return services;
        }

        // Registers every concrete processor by its own type, which is how the factory resolves
        // them, and as ISyncDataProcessor for the sync service, which takes the first that accepts
        // a record; the catch-all goes last so it does not shadow the others.
        foreach (var processorType in typeof(ISyncDataProcessor).Assembly
                 .GetTypes()
                 .Where(t => typeof(ISyncDataProcessor).IsAssignableFrom(t) && !t.IsInterface && !t.IsAbstract)
                 .OrderBy(t => t == typeof(UnhandledRecordProcessor)))
        {
            services.AddTransient(processorType);
            services.AddTransient(typeof(ISyncDataProcessor), processorType);
        }

        services.AddSingleton<ProcessorFactory>();
        return services;
    }
}
