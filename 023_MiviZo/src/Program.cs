using Common.Logging;
using Microsoft.AspNetCore;
using Microsoft.AspNetCore.Hosting;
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
                .UseNLogLogging()
                .UseStartup<Startup>();
    }
}
