/*
 * Registers the offline maps server's services in the dependency injection container through one
 * extension method on IServiceCollection. The map, map layer and paths services are singletons.
 * Providers, converters, the repository and the file processors are transient, so each resolution
 * builds a new instance. Map providers share one base type and layer providers share another, so a
 * consumer that takes an enumerable of either receives every implementation. The two hosted
 * services start with the host.
 */
using MiviZo.OfflineMapsServer.Abstracts;
using MiviZo.OfflineMapsServer.Enums;
using MiviZo.OfflineMapsServer.Interfaces.Services;
using MiviZo.OfflineMapsServer.Interfaces.Services.OfflineMapsServerServices;
using MiviZo.OfflineMapsServer.Interfaces.Services.Processors;
using MiviZo.OfflineMapsServer.Interfaces.Services.Providers.OfflineMap.Image;
using MiviZo.OfflineMapsServer.Interfaces.Services.Providers.OfflineMap.Vtpk;
using MiviZo.OfflineMapsServer.Interfaces.Services.Repositories;
using MiviZo.OfflineMapsServer.Interfaces.Services.ExternalServerServices;
using MiviZo.OfflineMapsServer.Services;
using MiviZo.OfflineMapsServer.Services.ExternalServerServices;
using MiviZo.OfflineMapsServer.Services.OfflineMapsServerServices;
using MiviZo.OfflineMapsServer.Services.Processors;
using MiviZo.OfflineMapsServer.Services.Providers.OfflineMap;
using MiviZo.OfflineMapsServer.Services.Providers.OfflineMap.Image;
using MiviZo.OfflineMapsServer.Services.Providers.OfflineMap.Vtpk;
using MiviZo.OfflineMapsServer.Services.Providers.OfflineMap.Vtpk.Processing;
using MiviZo.OfflineMapsServer.Services.Providers.OfflineMapLayer;
using MiviZo.OfflineMapsServer.Services.Repositories;
using Common.Enums;
using Microsoft.Extensions.DependencyInjection;

namespace MiviZo.OfflineMapsServer.Configuration
{
    public static class ServiceConfiguration
    {
        /// <summary>
        /// Call this once during startup, before the provider is built; a second call adds every
        /// registration again, so enumerable consumers would see each provider twice.
        /// </summary>
        public static void AddOfflineMapsServerServices(this IServiceCollection services)
        {
            services.AddSingleton<IOfflineMapService, OfflineMapService>();
            services.AddSingleton<IOfflineMapLayerService, OfflineMapLayerService>();
            services.AddSingleton<IOfflineMapsServerPathsService, OfflineMapsServerPathsService>();

            // The two file service registrations differ only in the enum type argument of the base
            // class: one takes map formats and the other takes layer formats.
            services.AddTransient<BaseOfflineMapsServerFileService<OfflineMapFormatEnum>, OfflineMapFileService>();
            services.AddTransient<BaseOfflineMapsServerFileService<OfflineMapLayerFormatEnum>,
                OfflineMapLayerFileService>();

            // Resolving an IEnumerable of this base type yields these eight in registration order,
            // while resolving a single instance yields the last one registered, the Pdf provider.
            services.AddTransient<BaseOfflineMapProvider, OfflineMapProviderTpk>();
            services.AddTransient<BaseOfflineMapProvider, OfflineMapProviderVtpk>();
            services.AddTransient<BaseOfflineMapProvider, OfflineMapProviderPng>();
            services.AddTransient<BaseOfflineMapProvider, OfflineMapProviderJpeg>();
            services.AddTransient<BaseOfflineMapProvider, OfflineMapProviderJpg>();
            services.AddTransient<BaseOfflineMapProvider, OfflineMapProviderTif>();
            services.AddTransient<BaseOfflineMapProvider, OfflineMapProviderTiff>();
            services.AddTransient<BaseOfflineMapProvider, OfflineMapProviderPdf>();
            
            services.AddTransient<IVtpkToPbfConverter, VtpkToPbfConverter>();
            services.AddTransient<IVtpkJsonReader, VtpkJsonReader>();

            services.AddTransient<BaseOfflineMapLayerProvider, OfflineMapLayerProviderShp>();
            services.AddTransient<BaseOfflineMapLayerProvider, OfflineMapLayerProviderKml>();
            
            services.AddTransient<IOfflineMapsServerRepository, OfflineMapsServerRepository>();

            // The same generic processor class is registered once for each format enum, so each
            // closed type resolves on its own.
            services.AddTransient<IOfflineMapsServerFilesProcessorService<OfflineMapFormatEnum>,
                OfflineMapsServerFilesProcessorService<OfflineMapFormatEnum>>();
            services.AddTransient<IOfflineMapsServerFilesProcessorService<OfflineMapLayerFormatEnum>,
                OfflineMapsServerFilesProcessorService<OfflineMapLayerFormatEnum>>();
            // Hosted services live for the whole host lifetime, so any transient they take in
            // their constructors lives that long as well.
            services.AddHostedService<OfflineMapFilesProcessor>();
            services.AddHostedService<OfflineMapLayerFilesProcessor>();

            services.AddTransient<IOpenFireMapService, OpenFireMapService>();
            services.AddTransient<IStaticMapService, StaticMapService>();
        }
    }
}
