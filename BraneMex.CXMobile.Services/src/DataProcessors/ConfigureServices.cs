/*
 * Registers on an IServiceCollection what the sync data processors need: a scoped
 * ColumnValueConverter, the memory cache, CX5 core options bound from configuration, an HTTP
 * client factory and a scoped ICxCoreService. It then registers the processors themselves through
 * AddProcessors, passing on the fromAssembly flag.
 */
using BraneMex.CXMobile.Services.CX5Api.Abstractions;
using BraneMex.CXMobile.Services.CX5Api.Options;
using BraneMex.CXMobile.Services.CX5Api.Repository;
using BraneMex.CXMobile.Services.DeviceSync.Services;
using BraneMex.CXMobile.Services.DeviceSync.Services.DataProcessors;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace BraneMex.CXMobile.Services.DataProcessors;

public static class ConfigureServices
{
    public static bool IsAdded { get; private set; } = false;

    /// <summary>
    /// Add services required for the data processors
    /// </summary>
    public static IServiceCollection AddDataProcessorServices(this IServiceCollection services, IConfiguration configuration, bool fromAssembly = true)
    {
        // If a ProcessorFactory registration is already present, the collection is returned
        // unchanged, so repeated calls register nothing twice. IsAdded becomes true only on a call
        // that gets past this check.
        if (services.Any(s => s.ServiceType == typeof(ProcessorFactory))) return services;
        IsAdded = true;

        services.AddScoped<ColumnValueConverter>();
        services.AddMemoryCache();

        // The message processor sends to the CX5 server configured under CxCoreOptions.Key.
        services.Configure<CxCoreOptions>(configuration.GetSection(CxCoreOptions.Key));
        services.AddHttpClient();
        services.AddScoped<ICxCoreService, CxCoreService>();
            
        services.AddProcessors(fromAssembly);
        return services;
    }
}
