/*
 * Wires NLog into an ASP.NET Core app. One extension replaces the host's logging providers with
 * NLog. The other passes the app's IConfiguration to the layout renderers and then loads the NLog
 * configuration file.
 */
using System;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using NLog;
using NLog.Extensions.Logging;
using NLog.Web;

namespace Common.Logging
{
    public static class NLogLoggerExtensions
    {
        public static void UseNLogLogger(this IApplicationBuilder applicationBuilder, string configPath)
        {
            if (applicationBuilder == null)
            {
                throw new ArgumentNullException(nameof(applicationBuilder));
            }

            if (string.IsNullOrEmpty(configPath))
            {
                throw new ArgumentNullException(nameof(configPath));
            }

            var configuration = applicationBuilder.ApplicationServices.GetRequiredService<IConfiguration>();
            // Both assignments and the renderer registration come before
            // LoadConfigurationFromFile, so that layouts in the file such as
            // ${cx-connectionstring} can be resolved while it loads.
            ConfigSettingLayoutRenderer.DefaultConfiguration = configuration;

            RegisterConnectionStringRenderer(configuration);
            LogManager.Setup().LoadConfigurationFromFile(configPath);
        }

        /// <summary>
        /// Public, so code that loads the NLog configuration some other way can register the
        /// renderer first. It stores the configuration in the static property and registers the
        /// type under its renderer name.
        /// </summary>
        public static void RegisterConnectionStringRenderer(IConfiguration configuration)
        {
            ConnectionStringLayoutRenderer.Configuration = configuration;
            LogManager.Setup().SetupExtensions(extensions =>
                extensions.RegisterLayoutRenderer<ConnectionStringLayoutRenderer>(ConnectionStringLayoutRenderer.RendererName));
        }

        public static IWebHostBuilder UseNLogLogging(this IWebHostBuilder webHostBuilder)
        {
            return webHostBuilder.ConfigureLogging(
                logging =>
                {
                    logging.ClearProviders();
                    // Trace passes every event through to NLog, which leaves level filtering to
                    // the NLog rules.
                    logging.SetMinimumLevel(Microsoft.Extensions.Logging.LogLevel.Trace);
                    logging.AddNLog();
                }).UseNLog();
        }
    }
}
