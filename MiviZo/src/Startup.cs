/*
 * Sets up the ASP.NET Core host. ConfigureServices registers framework, domain, API, storage and
 * health services on the service collection, then hands it to CreateServiceProvider, which copies
 * it into an Autofac container and returns a provider built from that container. Configure builds
 * the request pipeline in order: logging, static files, routing, authentication, custom
 * middleware, endpoints, the Swagger branch, the /geoserver fallback and finally the SPA. The
 * databaseProvider field is set once in the constructor from the "DatabaseProvider" setting. It
 * steers both phases: the EF Core setup, the document archive store and which NLog database target
 * stays active.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipelines;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Security.Claims;
using System.Threading.Tasks;
using Autofac;
using Autofac.Core;
using Autofac.Extensions.DependencyInjection;
using MiviZo.AgentsApi.Configuration;
using MiviZo.DataLakeConfiguration;
using MiviZo.Filters;
using MiviZo.GeoPORTAL;
using MiviZo.GrpcService.Configuration;
using MiviZo.Health;
using MiviZo.Middlewares;
using MiviZo.Mobile.Services;
using MiviZo.OfflineMapsServer.Configuration;
using MiviZo.Proxy;
using MiviZo.RestApi.Configurations;
using MiviZo.ServiceConfiguration;
using MiviZo.SignalR.Abstracts.TopicHandlers;
using MiviZo.SymbolBuilder;
using MiviZo.SignalR.Hubs;
using Common;
using Common.Interfaces;
using Common.Logging;
using Common.Middlewares;
using DataLake.ServiceConfiguration;
using DocumentArchive;
using DevExpress.AspNetCore;
using DevExpress.Utils;
using DevExpress.XtraReports.Web.ClientControls;
using DocumentArchive.Abstractions;
using DocumentArchive.Abstractions.Policies;
using DocumentArchive.Internals;
using DocumentArchive.Providers.HardDrive;
using DocumentArchive.Providers.S3Storage;
using DocumentArchive.Providers.SqlServer;
using DomainModel;
using DomainModel.PostgresMigrations;
using DomainServices.Middlewares;
using DomainServices.ServicesConfiguration;
using HealthChecks.UI.Client;
using IntelliTect.AspNetCore.SignalR.SqlServer;
using Licensing.ServiceConfiguration;
using MediatR;
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Cors.Infrastructure;
using Microsoft.AspNetCore.Diagnostics.HealthChecks;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.ApiExplorer;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Versioning;
using Microsoft.AspNetCore.Server.Kestrel.Core;
using Microsoft.AspNetCore.SpaServices;
using Microsoft.AspNetCore.SpaServices.ReactDevelopmentServer;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Diagnostics.HealthChecks;
using Microsoft.Extensions.Hosting;
using Microsoft.OpenApi;
using Microsoft.OpenApi.Models;
using Newtonsoft.Json.Serialization;
using Swashbuckle.AspNetCore.SwaggerGen;
using Swashbuckle.AspNetCore.SwaggerUI;
using DomainServices.Interfaces.Administration.Reports;
using Services.Reports.Internal;
using Services.Reports.Internal.Subservices;
using Framework.DataAccess.DataContext.Repositories;
using DomainModel.Entitites.Messages;

namespace MiviZo
{
    public class Startup
    {
        /// <summary>
        /// Built in the constructor from the same configuration. ConfigureServices reads its
        /// distributed-system flag and its core and document archive connection strings.
        /// </summary>
        public IConnectionStringConfiguration ConnectionStringConfiguration { get; }

        /// <summary>
        /// Configuration key names kept as public constants; of these, the CORS key is read in
        /// ConfigureServices.
        /// </summary>
        public const string ConfigKeyDocumentArchiveContext = "DocumentArchiveContext";
        public const string ConfigKeyCorsOrigins = "CorsOrigins";
        public const string ConfigKeyDataEntitiesContext = "CoreEntitiesContext";
        /// <summary>
        /// Defaults to SqlServer; the constructor switches it only for a case-insensitive match of
        /// "postgresql". For example, "PostgreSQL" selects PostgreSQL, while "postgres", an empty
        /// value or a missing key all leave SqlServer.
        /// </summary>
        private DatabaseProvider databaseProvider = DatabaseProvider.SqlServer;

        public Startup(IConfiguration configuration)
        {
            Configuration = configuration;
            // Created before the provider check, so the connection strings are available however
            // the provider turns out.
            ConnectionStringConfiguration = new Common.ConnectionStringConfiguration(configuration, null);

            string? provider = Configuration.GetValue<string>("DatabaseProvider");
            if (!string.IsNullOrEmpty(provider) && provider.Equals("postgresql", StringComparison.OrdinalIgnoreCase))
            {
                databaseProvider = DatabaseProvider.PostgreSQL;
            }
        }

        public IConfiguration Configuration { get; }

        // This method gets called by the runtime. Use this method to add services to the container.
        public IServiceProvider ConfigureServices(IServiceCollection services)
        {
            services.AddCommonConfiguration();

            services.AddLocalization();
            services.AddMemoryCache();
            // The file and role-name services cache through IDistributedCache; one server keeps it in memory.
            services.AddDistributedMemoryCache();
            services.AddResponseCaching();

            // Origins come from the "CorsOrigins" setting; credentials are allowed, so SignalR
            // clients on those origins can connect.
            var corsOrigins = Configuration.GetSection(ConfigKeyCorsOrigins).Get<string[]>() ?? Array.Empty<string>();
            // The policy admits only the configured origins. With the setting missing, the array
            // is empty and no cross-origin request matches, whatever the policy name suggests.
            services.AddCors(options => options.AddPolicy("AllowAllOrigins", policy => policy
                .WithOrigins(corsOrigins)
                .AllowAnyHeader()
                .AllowAnyMethod()
                .AllowCredentials()));

            // The reporting controls read and write the request body synchronously.
            services.Configure<KestrelServerOptions>(options => options.AllowSynchronousIO = true);

            services.AddJwtAuthentication(Configuration);
            services.AddAuthorization();

            // Every controller action passes these filters; controllers and actions marked
            // IgnoreLicenseIsValidFilter skip only the licence check.
            services.AddControllers(options =>
                {
                    // Global filters of equal order run in the order they are added, so the
                    // identity filter runs before the licence, session, module and validation
                    // checks.
                    options.Filters.Add<WindowsIdentityFilter>();
                    options.Filters.Add<LicenseIsValidFilter>();
                    options.Filters.Add<SingleUserSessionFilter>();
                    options.Filters.Add<ApplicationModuleFilter>();
                    options.Filters.Add<ValidationFilter>();
                })
                .AddNewtonsoftJson(options =>
                    options.SerializerSettings.ContractResolver = new CamelCasePropertyNamesContractResolver());
            // Invalid models reach ValidationFilter, which answers with the project's own errors.
            services.Configure<ApiBehaviorOptions>(options => options.SuppressModelStateInvalidFilter = true);

            services.AddRestApiController();
            services.AddAgentsApiControllers();
            services.AddOfflineMapsServerControllers();
            services.AddGeoPortalControllers();

            // A request without a version is treated as 1.0, and responses list the supported
            // versions in headers.
            services.AddApiVersioning(options =>
            {
                options.DefaultApiVersion = new ApiVersion(1, 0);
                options.AssumeDefaultVersionWhenUnspecified = true;
                options.ReportApiVersions = true;
            });
            // Version groups are named "api1", "api2", matching the Swagger documents below.
            services.AddVersionedApiExplorer(options =>
            {
                options.GroupNameFormat = "'api'V";
                options.SubstituteApiVersionInUrl = true;
            });
            services.AddSwaggerGen(options =>
            {
                options.SwaggerDoc("api1", new OpenApiInfo { Title = "API", Version = "v1" });
                options.SwaggerDoc("api2", new OpenApiInfo { Title = "API", Version = "v2" });
                options.SwaggerDoc("frontend", new OpenApiInfo { Title = "Frontend", Version = "v1" });
                options.SwaggerDoc("all", new OpenApiInfo { Title = "All", Version = "v1" });
                // The "all" document takes every described action; each other document takes only
                // actions whose group name equals its own. For example, an action in version 2
                // gets group "api2" and appears in "api2" and "all" but not in "api1".
                options.DocInclusionPredicate((documentName, apiDescription) =>
                    documentName == "all" || apiDescription.GroupName == documentName);
            });

            var signalR = services.AddSignalR();
            // The servers of a distributed system on SQL Server share their hub messages through
            // the core database, so a client gets what any server sends.
            if (ConnectionStringConfiguration.IsDistributedSystem && databaseProvider == DatabaseProvider.SqlServer)
                signalR.AddSqlServer(ConnectionStringConfiguration.CoreEntitiesContext);
            // Registered as transient, so each resolution gets a new handler instance.
            services.AddTransient<ITopicHandler, LogisticHubBaseTopicHandler>();

            // Only the "live" check answers /health/live, so liveness needs nothing beyond the
            // process; "ready" checks the database and the gateway. The system check, which also
            // pings the internet, runs only on /_health.
            services.AddHealthChecks()
                .AddCheck("self", () => HealthCheckResult.Healthy(), tags: new[] { "live" })
                .AddCheck<DatabaseHealthCheck>("database", tags: new[] { "ready" })
                .AddCheck<BranemexHealthCheck>("branemex", tags: new[] { "ready" })
                .AddCheck<SystemHealthCheck>("system");

            services.AddSpaStaticFiles(configuration => configuration.RootPath = "ClientApp/build");
            services.AddDevExpressControls();

            // MediatR handlers are discovered only in this assembly; handlers in other assemblies
            // are not picked up by this call.
            services.AddMediatR(configuration => configuration.RegisterServicesFromAssembly(typeof(Startup).Assembly));

            services.AddDomainServices(Configuration);
            // The database provider picks the EF Core configuration and the change listener. Hosted
            // services start in registration order, so the listener, added here, starts after the
            // one that registers the change handlers whose tables it publishes.
            if (databaseProvider == DatabaseProvider.PostgreSQL)
                services.UseDbPostgres(Configuration);
            else
                services.UseDbSqlServer(Configuration);
            services.AddLicensingServices();
            services.AddCommandX();
            services.AddRestApiServices();
            services.AddAgentsApiServices();
            services.AddOfflineMapsServerServices();
            services.AddGeoPortalServices();
            services.AddSymbolBuilder();
            services.AddGrpcServices();
            services.AddCxMobileServices(Configuration);
            services.AddGeoServerProxy(Configuration);

            // Documents go to S3 when "DocumentArchive:S3Storage" is set, otherwise to the document
            // archive database of the chosen provider.
            services.AddDocumentArchive(options =>
            {
                // The S3 check comes first, so a present S3 section wins over either database
                // provider. Exists is true when the section has a value or any child keys.
                if (Configuration.GetSection("DocumentArchive:S3Storage").Exists())
                    options.AddStoragePolicy(new S3StoragePolicy(Configuration));
                else if (databaseProvider == DatabaseProvider.PostgreSQL)
                    options.AddStoragePolicy(new PostgresSqlServerStoragePolicy(ConnectionStringConfiguration.DocumentArchiveContext));
                else
                    options.AddStoragePolicy(new SqlServerStoragePolicy(ConnectionStringConfiguration.DocumentArchiveContext));
            });

            // The resource track dataset is added to the data lake on the builder returned by
            // AddDataLake.
            services.AddDataLake(Configuration)
                .AddDataset(new DomainServices.Services.Resources.ResourceTracking.ResourceTrackDataset());
            // Called after AddDataLake, so the database-backed monitors replace the appsettings ones.
            services.AddDatabaseBackedDataLakeConfiguration();

            return CreateServiceProvider(services);
        }

        /// <summary>
        /// Autofac returns the last registration of a service by default. The two registration
        /// calls made after Populate therefore take precedence over any same-service registrations
        /// copied from the collection.
        /// </summary>
        private IServiceProvider CreateServiceProvider(IServiceCollection services)
        {
            var containerBuilder = new ContainerBuilder();
            // Configure Autofac to use the services in the service collection.
            containerBuilder.Populate(services);

            // Register services

            MiviZo.ServiceConfiguration.ServiceConfiguration.AddCommandXAutofacRegistrations(containerBuilder);
            ContainerBuilderConfiguration.AddDomainServicesDependencyFactories(containerBuilder);

            // The container is built once; nothing can be registered after this point.
            var container = containerBuilder.Build();

            return new AutofacServiceProvider(container);
        }

        // This method gets called by the runtime. Use this method to configure the HTTP request pipeline.
        public void Configure(IApplicationBuilder app, IWebHostEnvironment env)
        {
            // The NLog file is chosen by environment and looked up next to the application
            // binaries, not in the working directory.
            var configurationName = env.IsDevelopment() ? "CommandX.NLog.Development.config" : "CommandX.NLog.config";
            string nlogConfig = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, configurationName);

            app.UseNLogLogger(nlogConfig);
            // Runs after UseNLogLogger because it edits targets of the NLog configuration loaded
            // from nlogConfig.
            RemoveOtherDatabaseLogTargets();

            app.UseRequestLocalization();

            app.UseHsts();
            // CORS sits before routing and endpoints so preflight requests are answered and
            // cross-origin headers are added for hubs and controllers alike.
            app.UseCors("AllowAllOrigins");

            app.UseHttpsRedirection();

            var assembly = Assembly.GetExecutingAssembly();
            // Used in the ETags below; a new assembly version changes every ETag, so clients
            // revalidate after an upgrade. It falls back to "unknown" when the assembly carries no
            // version.
            var versionString = assembly.GetName().Version?.ToString() ?? "unknown";

            app.UseStaticFiles();

            //
            // This is necessary for the frontend (compiled angular application)
            // Adding the 'Cache-Control' header can avoid miss of localization problems on the client side
            //
            app.UseSpaStaticFiles(new StaticFileOptions
            {
                ContentTypeProvider = GetFileExtensionContentTypeProvider(new Dictionary<string, string>
                {
                    { ".pbf", "application/octet-stream" }
                }),
                OnPrepareResponse = ctx =>
                {
                    // PhysicalPath can be null, which is why each branch checks path before
                    // matching; a null path falls through to the caching branch.
                    var path = ctx.File.PhysicalPath;
                    var fileName = System.IO.Path.GetFileName(path);

                    // Checked before the general ".html" branch because "upgrade.html" also ends
                    // in ".html" and would otherwise only get the no-cache header.
                    if (path != null && path.EndsWith("upgrade.html"))
                    {
                        // Prevent caching
                        ctx.Context.Response.Headers.CacheControl = "no-cache, no-store, must-revalidate";

                        // Clear cache, cookies and storage for the origin (protocol + domain + port)
                        // This header is sent with the upgrade page, so no need to manually clear data anywhere but here.
                        ctx.Context.Response.Headers["Clear-Site-Data"] = "\"cache\", \"cookies\", \"storage\"";
                    }
                    else if (path != null && (path.EndsWith(".html") || path.EndsWith("configuration.js")))
                    {
                        // Prevent caching for the main application and its configuration so users always get the latest version
                        ctx.Context.Response.Headers.CacheControl = "no-cache, no-store, must-revalidate";
                    }
                    else
                    {
                        // Fallzurückstellung implementieren: https://angular.io/guide/service-worker-config#fallzurckstellung-implementieren
                        // Set cache headers for all other files
                        var eTag = $"\"{versionString}-{fileName}\"";

                        ctx.Context.Response.Headers.ETag = eTag;
                        // 2592000 seconds is 30 days; must-revalidate makes clients check the ETag
                        // once that time has passed.
                        ctx.Context.Response.Headers.CacheControl = "public, max-age=2592000, must-revalidate";
                    }
                }
            });

            app.UseDevExpressControls();

            // Routing, then authentication, then authorization: authorization needs the endpoint
            // picked by routing and the user set by authentication, and all three must come before
            // UseEndpoints.
            app.UseRouting();

            app.UseAuthentication();
            app.UseAuthorization();

            // Each middleware wraps those added after it. ErrorHandlingMiddleware is the innermost
            // of the three, and the logging and rewindable-response middlewares see the response
            // it produces.
            app.UseMiddleware<RewindableResponseMiddleware>();
            app.UseMiddleware<LoggingMiddleware>();
            app.UseMiddleware<MiviZo.Middlewares.ErrorHandlingMiddleware>();

            // Added before UseEndpoints so the hub endpoints can accept WebSocket connections.
            app.UseWebSockets();

            // After this call, DevExpress deserializes only types from the assemblies and classes
            // registered below. A report data source whose type comes from anywhere else is
            // rejected. The registrations run at startup, before any report is loaded.
            DeserializationSettings.EnableSafeDeserialization();
            DeserializationSettings.RegisterTrustedAssembly("Framework.DataAccess");
            
            DeserializationSettings.RegisterTrustedClass(typeof(IReportSettingsService));
            
            DeserializationSettings.RegisterTrustedAssembly(
                typeof(MessageReportDataSourceSubservice).Assembly);
            DeserializationSettings.RegisterTrustedAssembly(
                typeof(IRepository<Message>).Assembly);
            DeserializationSettings.RegisterTrustedAssembly(
                typeof(DataEntitiesContext).Assembly);
            DeserializationSettings.RegisterTrustedAssembly("DomainServices");

            // Each hub is reachable under its own path; clients must use exactly these paths.
            app.UseEndpoints(endpoints =>
            {
                endpoints.MapHub<InternalNotificationHub>("/hubs/internal-notification");
                endpoints.MapHub<MissionMapHub>("/hubs/mission-map");
                endpoints.MapHub<StreamRequestHub>("/hubs/stream-request");
                endpoints.MapHub<MapHub>("/hubs/map");
                endpoints.MapHub<MapStreamHub>("/hubs/map-stream");
                endpoints.MapHub<TacticalMovieHub>("/hubs/tactical-movie");
                endpoints.MapHub<OfflineHub>("/hubs/offline");
                endpoints.MapHub<CentralWebHub>("/hubs/central");

                endpoints.MapControllers();
                // Only the "self" check carries the "live" tag, so this endpoint reports healthy
                // whenever the process can answer.
                endpoints.MapHealthChecks("/health/live", new HealthCheckOptions
                {
                    Predicate = check => check.Tags.Contains("live"),
                    ResponseWriter = UIResponseWriter.WriteHealthCheckUIResponse
                });
                // Runs the database and gateway checks; a failure in either makes this endpoint
                // report unhealthy.
                endpoints.MapHealthChecks("/health/ready", new HealthCheckOptions
                {
                    Predicate = check => check.Tags.Contains("ready"),
                    ResponseWriter = UIResponseWriter.WriteHealthCheckUIResponse
                });
                // No predicate, so all four registered checks run here, including the system check
                // that has no tag.
                endpoints.MapHealthChecks("/_health", new HealthCheckOptions
                {
                    ResponseWriter = UIResponseWriter.WriteHealthCheckUIResponse
                });

                endpoints.MapReverseProxy();
            });

            // Adds the gRPC endpoint after the main endpoint block, using the host environment.
            MiviZo.GrpcService.Configuration.ServiceConfiguration.AddGrpcEndpoint(app, env);

            // Requests under /_internal go through InternalLicenseInterceptor before Swagger and
            // never reach the SPA. Map strips the prefix, so the relative endpoint
            // "api1/swagger.json" on the UI page at /_internal/swagger/index.html resolves to
            // /_internal/swagger/api1/swagger.json.
            app.Map("/_internal", builder =>
            {
                builder.UseMiddleware<InternalLicenseInterceptor>();
                builder.UseSwagger();
                builder.UseSwaggerUI(c =>
                {
                    c.SwaggerEndpoint("api1/swagger.json", "API v1");
                    c.SwaggerEndpoint("api2/swagger.json", "API v2");
                    c.SwaggerEndpoint("frontend/swagger.json", "Frontend");
                    c.SwaggerEndpoint("all/swagger.json", "All");
                });
            });

            // A /geoserver request that no endpoint handled ends here with 502, instead of falling
            // through to the SPA, which answers unknown paths with its index page.
            app.MapWhen(context => context.Request.Path.StartsWithSegments("/geoserver"), geoApp =>
            {
                geoApp.Run(context =>
                {
                    context.Response.StatusCode = StatusCodes.Status502BadGateway;
                    return Task.CompletedTask;
                });
            });

            app.UseSpa(spa =>
            {
                // To learn more about options for serving an Angular SPA from ASP.NET Core,
                // see https://go.microsoft.com/fwlink/?linkid=864501

                spa.Options.SourcePath = @"ClientApp";

                // The React development server starts only in Development and only when
                // "StartWithoutSPADev" is false or missing. Setting it to true lets a separately
                // started client be used instead.
                if (!Configuration.GetValue<bool>("StartWithoutSPADev", false))
                {
                    if (env.IsDevelopment())
                    {
                        // Gives the npm "start" script up to 120 seconds to come up before the SPA
                        // middleware gives up waiting.
                        spa.Options.StartupTimeout = TimeSpan.FromSeconds(120);
                        spa.UseReactDevelopmentServer(npmScript: "start");
                    }
                }
            });

            app.UseResponseCaching();
            
            // Runs at the end of Configure, so later report work in this process uses the
            // configured temp folder.
            SetReportTempPath();

            // The report logger is handed the ILogger resolved from the built container.
            ReportLoggerService.Initialize(new ReportLoggerService(app.ApplicationServices.GetService<ILogger>()));

            // Logged only when an ILogger is registered; otherwise the null-conditional call skips
            // it.
            app.ApplicationServices.GetService<ILogger>()?.Info("CommandX application started successfully.");
        }

        /// <summary>
        /// Keeps only the database log target that matches the chosen provider: SqlServer keeps
        /// "database", and PostgreSQL keeps "npgsqlDatabase". ReconfigExistingLoggers applies the
        /// removal to loggers that were already created.
        /// </summary>
        private void RemoveOtherDatabaseLogTargets()
        {
            if (databaseProvider != DatabaseProvider.SqlServer)
                NLog.LogManager.Configuration.RemoveTarget("database");

            if (databaseProvider != DatabaseProvider.PostgreSQL)
                NLog.LogManager.Configuration.RemoveTarget("npgsqlDatabase");

            NLog.LogManager.ReconfigExistingLoggers();
        }

        /// <summary>
        /// Does nothing when "ReportsTempPath" is missing or empty. Otherwise it creates the
        /// folder, including any missing parent folders, and points TMP at it for this process
        /// only, leaving the machine and user settings unchanged.
        /// </summary>
        private void SetReportTempPath()
        {
            var tempPath = Configuration.GetValue<string>("ReportsTempPath");
            if (!string.IsNullOrEmpty(tempPath))
            {
                if (!System.IO.Directory.Exists(tempPath))
                {
                    System.IO.Directory.CreateDirectory(tempPath);
                }
                // Set the TMP environment variable which COM/DevExpress uses for temp files
                System.Environment.SetEnvironmentVariable("TMP", tempPath, EnvironmentVariableTarget.Process);
            }
        }

        /// <summary>
        /// Starts from the default extension table and applies each override, replacing an existing
        /// mapping or adding a new one. Either way the override's content type is what the provider
        /// returns for that extension.
        /// </summary>
        private FileExtensionContentTypeProvider GetFileExtensionContentTypeProvider(Dictionary<string, string> overrides)
        {
            var provider = new FileExtensionContentTypeProvider();

            foreach (var (ext, mime) in overrides)
            {
                if (provider.Mappings.ContainsKey(ext))
                    provider.Mappings[ext] = mime;
                else
                    provider.Mappings.Add(ext, mime);
            }

            return provider;
        }
    }
}
