using Common.Logging;
using Microsoft.AspNetCore;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using MiviZo.Services.Application;

namespace MiviZo
{
    public class Program
    {
        /// <summary>
        /// Builds the host, brings the databases up to date, then serves until shut down.
        /// </summary>
        public static void Main(string[] args)
        {
            var host = CreateWebHostBuilder(args).Build();

            DatabaseMigrationService.RunDatabaseMigrations(host);

            host.Run();
        }

        /// <summary>
        /// The web host builder, not the generic host: Startup.ConfigureServices returns the
        /// Autofac service provider, which only the web host builder accepts.
        /// </summary>
        public static IWebHostBuilder CreateWebHostBuilder(string[] args) =>
            WebHost.CreateDefaultBuilder(args)
                // The configurator's settings, CommandXSettings.json in the installation folder (the
                // content root), over the shipped appsettings.json; environment and command line stay on top.
                .ConfigureAppConfiguration(config => config
                    .AddJsonFile("CommandXSettings.json", optional: true)
                    .AddEnvironmentVariables()
                    .AddCommandLine(args))
                .UseNLogLogging()
                .UseStartup<Startup>();
    }
}
