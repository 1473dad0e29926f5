/*
 * Registers the application's services with the DI containers and sets up request authentication.
 * AddCommandX maps notifier interfaces to SignalR notifier implementations, mostly as transient,
 * with a few singleton and scoped entries, plus Swagger, token, virus scanning and proxy layer
 * services. AddCommandXAutofacRegistrations adds the logger to an Autofac ContainerBuilder.
 * AddJwtAuthentication installs a Bearer policy scheme that forwards each request either to an
 * Internal JWT handler or, when an external authority is configured, to an External one. The
 * X-Client header decides which handler is used, and Negotiate is added when the configuration
 * asks for it.
 */
using MiviZo.Services.TacticalMovieServices;
using MiviZo.SignalR.Notifiers;
using MiviZo.SignalR.Notifiers.Messages;

using DocumentArchive.Abstractions;

using DomainServices.Contracts.InternalCommunication;

using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Options;
using Microsoft.IdentityModel.Tokens;
using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.SwaggerGen;

using Autofac;

using MiviZo.SignalR.Abstracts;
using MiviZo.Middlewares;

using Common.Logging;

namespace MiviZo.ServiceConfiguration
{
	public static class ServiceConfiguration
	{
		/// <summary>
		/// Lifetimes differ on purpose. Singletons here are shared by all requests and hub
		/// connections, transient entries give a new instance per resolution, and scoped entries
		/// live for one request. A singleton that pulls in a scoped service fails when scope
		/// validation is on.
		/// </summary>
		public static void AddCommandX(this IServiceCollection services)
        {
			// One TacticalMovieService serves the whole application, while each
			// TacticalMovieViewer resolution yields a new object.
			services.AddSingleton<ITacticalMovieService, TacticalMovieService>();
			services.AddTransient<TacticalMovieViewer>();

			// SignalR asks this provider for the user id of each connection, and Clients.User(...)
			// targets that id. It holds no state, so a single shared instance suffices.
			services.AddSingleton<Microsoft.AspNetCore.SignalR.IUserIdProvider, Providers.UserIdHubProvider>();
			services.AddTransient<DomainServices.Interfaces.Notifiers.IMissionChangeClientNotifier, SignalR.Notifiers.MissionChangeClientNotifier>();
			services.AddTransient<Interfaces.Notifiers.ILogisticsClientNotifier, SignalR.Notifiers.LogisticsClientNotifier>();
			services.AddTransient<DomainServices.Interfaces.Notifiers.IElsMissionChangeClientNotifier, SignalR.Notifiers.ElsMissionChangeClientNotifier>();
			services.AddTransient<DomainServices.Interfaces.Notifiers.IMissionMessageChangeNotifier, MissionMessageChangeClientNotifier>();
			services.AddTransient<DomainServices.Interfaces.Notifiers.ISecurityClientNotifier, SignalR.Notifiers.SecurityClientNotifier>();
			services.AddTransient<DomainServices.Interfaces.Notifiers.IMapClientNotifier, SignalR.Notifiers.MapClientNotifier>();
			services.AddTransient<DomainServices.Interfaces.Notifiers.ICrmChangedNotifier, SignalR.Notifiers.CrmChangeClientNotifier>();
			services.AddTransient<DomainServices.Interfaces.Notifiers.IMapStreamClientNotifier, SignalR.Notifiers.MapStreamClientNotifier>();
			services.AddTransient<DomainServices.Interfaces.Notifiers.IMissionMapClientNotifier, SignalR.Notifiers.MissionMapClientNotifier>();
			services.AddTransient<DomainServices.Interfaces.Notifiers.IMissionResourceChangeClientNotifier, SignalR.Notifiers.MissionResourceChangeClientNotifier>();
			services.AddTransient<DomainServices.Interfaces.Notifiers.IMessageExistenceClientNotifier, MessageExistenceClientNotifier>();
			services.AddTransient<DomainServices.Interfaces.Notifiers.ISynchronizationNotifier, OfflineClientNotifier>();
			services.AddTransient<DomainServices.Interfaces.Notifiers.IAvailableMessageReceiversAndSendersClientNotifier, AvailableMessageReceiversAndSendersClientNotifier>();
			services.AddTransient<DomainServices.Interfaces.Notifiers.Messages.IMessageTypesClientNotifier, MessageTypesClientNotifier>();
			services.AddTransient<DomainServices.Interfaces.Notifiers.IMissionTemplateChangeClientNotifier, SignalR.Notifiers.MissionTemplateChangeClientNotifier>();
			services.AddTransient<DomainServices.Interfaces.Notifiers.ISimulationChangeClientNotifier, SignalR.Notifiers.SimulationChangeClientNotifier>();
			services.AddTransient<DomainServices.Interfaces.Notifiers.IUserSessionChangeClientNotifier, SignalR.Notifiers.UserSessionChangeClientNotifier>();
			// A singleton, so every transient notifier and hub instance resolves the same
			// subscription store object.
			services.AddSingleton<IHubSubscriptionStore, MiviZo.SignalR.Abstracts.HubInMemorySubscriptionStore>();
			
			services.AddTransient<DomainServices.Interfaces.Notifiers.IMissionShareChangeNotifier, SignalR.Notifiers.MissionShareChangeClientNotifier>();

			services.AddTransient<DomainServices.Interfaces.Notifiers.IMissionOrganogramClientNotifier, SignalR.Notifiers.MissionOrganogramClientNotifier>();

			services.AddTransient<DomainServices.Interfaces.Notifiers.IMissionDamageClientNotifier, SignalR.Notifiers.MissionDamageClientNotifier>();

			services.AddTransient<DomainServices.Interfaces.Notifiers.IMissionCheckListClientNotifier, SignalR.Notifiers.MissionCheckListClientNotifier>();
			services.AddTransient<DomainServices.Interfaces.Notifiers.INewsMessageClientNotifier, SignalR.Notifiers.NewsMessageClientNotifier>();
			services.AddTransient<DomainServices.Interfaces.Notifiers.IStorybookChangeNotifier, SignalR.Notifiers.StorybookChangeNotifier>();
			services.AddTransient<DomainServices.Interfaces.Notifiers.ISynchronizationRefreshClientNotifier, SignalR.Notifiers.SynchronizationRefreshClientNotifier>();

			// Open generic registration: resolving ITopicHubContext<SomeHub> yields
			// TopicHubContext<SomeHub>, so no per-hub registration is needed.
			services.AddTransient(typeof(SignalR.SiteFiltering.ITopicHubContext<>), typeof(SignalR.SiteFiltering.TopicHubContext<>));

			// Registered as IConfigureOptions so the options system runs ConfigureSwaggerOptions
			// when SwaggerGenOptions are first built.
			services.AddTransient<IConfigureOptions<SwaggerGenOptions>, Swaagger.ConfigureSwaggerOptions>();

			services.AddTransient<ArcgisTokenService.IArcgisTokenService, ArcgisTokenService.ArcgisTokenServiceFactory>();
			services.AddTransient<DomainServices.Interfaces.Notifiers.ICrisisAlarmChangeClientNotifier, SignalR.Notifiers.CrisisAlarmChangeClientNotifier>();
			services.AddTransient<DomainServices.Interfaces.Notifiers.IBriefingAlarmChangeClientNotifier, SignalR.Notifiers.BriefingAlarmChangeClientNotifier>();
			services.AddTransient<DomainServices.Interfaces.Notifiers.IPressConferenceAlarmChangeClientNotifier, SignalR.Notifiers.PressConferenceAlarmChangeClientNotifier>();
			services.AddTransient<DomainServices.Interfaces.Notifiers.IBranemexStatusChangeClientNotifier, SignalR.Notifiers.BranemexStatusChangeClientNotifier>();
			services.AddTransient<DomainServices.Interfaces.Notifiers.IChangeClientNotifier<CacheReloadEvent>, SignalR.Notifiers.CacheReloadNotifier>();
			// Unlike the surrounding notifiers this one is a singleton, so every consumer shares
			// one instance.
			services.AddSingleton<DomainServices.Interfaces.Notifiers.ISynchronizationClientsClientNotifier, SignalR.Notifiers.SynchronizationClientsClientNotifier>();

			// Scoped: each HTTP request, or other DI scope, gets its own instance.
			services.AddScoped<Common.Logging.ILoggedUserInfoProvider, LoggedUserInfoProvider>();
			services.AddTransient<DomainServices.Interfaces.Notifiers.IStreamRequestClientNotifier, SignalR.Notifiers.StreamRequestClientNotifier>();

			services.AddScoped<Filters.ActiveDirectoryAuthFilter>();

			services.AddTransient<DomainServices.Interfaces.Administration.VirusScanner.IVirusScanner, Services.VirusScanner.DotNetAntivirusScanner>();
			services.AddScoped<DomainServices.Interfaces.Administration.VirusScanner.IVirusScanActionFilter, Services.VirusScanActionFilter.VirusScanActionFilterService>();
			services.AddTransient<DomainServices.Interfaces.Notifiers.ISimulationTimerChangeNotifier, SignalR.Notifiers.SimulationTimerChangeNotifier>();
			services.AddScoped<DomainServices.Interfaces.Notifiers.ISimulationWeatherChangeClientNotifier, SignalR.Notifiers.SimulationWeatherChangeClientNotifier>();
			services.AddTransient<DomainServices.Interfaces.Notifiers.IVictimClientNotifier, SignalR.Notifiers.VictimClientNotifier>();
			services.AddTransient<Interfaces.Notifiers.IMissionEquipmentClientNotifier, SignalR.Notifiers.MissionEquipmentClientNotifier>();
			services.AddTransient<Interfaces.Notifiers.IObjectEquipmentClientNotifier, SignalR.Notifiers.ObjectEquipmentClientNotifier>();
			services.AddTransient<Interfaces.Notifiers.IAdminEquipmentClientNotifier, SignalR.Notifiers.AdminEquipmentClientNotifier>();
			services.AddTransient<DomainServices.Interfaces.Notifiers.IHospitalClientNotifier, SignalR.Notifiers.HospitalClientNotifier>();
			services.AddTransient<DomainServices.Interfaces.Notifiers.IImportClientNotifier, SignalR.Notifiers.ImportClientNotifier>();
			services.AddTransient<DomainServices.Interfaces.Notifiers.ICsvImportClientNotifier, SignalR.Notifiers.CsvCsvImportClientNotifier>();

			services.AddTransient<Interfaces.Notifiers.IResourcesClientNotifier, SignalR.Notifiers.ResourcesClientNotifier>();
			services.AddTransient<DomainServices.Interfaces.Notifiers.IDocumentArchiveClientNotifier, SignalR.Notifiers.DocumentArchiveClientNotifier>();

			services.AddScoped<MiviZo.Services.ProxyLayerService.IProxyLayerService, MiviZo.Services.ProxyLayerService.ProxyLayerService>();
		}

		public static void AddCommandXAutofacRegistrations(this ContainerBuilder dIContainerBuilder)
		{
			// Registered in the Autofac container, not the IServiceCollection. SingleInstance
			// makes one NLogLogger answer every resolution of Common.Logging.ILogger.
			dIContainerBuilder.RegisterType<NLogLogger>().As<Common.Logging.ILogger>().SingleInstance();
		}

		/// <summary>
		/// Reads the configuration keys BranemexMobile:Authority, BranemexMobile:Audience,
		/// BranemexMobile:MetadataAddress and UseActiveDirectoryAuthentication. The Internal
		/// validation parameters come from JwtConfigurationProvider.
		/// </summary>
		public static void AddJwtAuthentication(this IServiceCollection services, IConfiguration configuration)
		{
			// Built eagerly so that the same instance is registered for injection and also used
			// below for the Internal scheme's validation parameters.
			var jwtConfigurationProvider = new DomainServices.Services.Security.JwtConfigurationProvider(configuration);
			services.AddSingleton<DomainServices.Interfaces.Security.IJwtConfigurationProvider>(jwtConfigurationProvider);


			// Both defaults name the Bearer policy scheme, which only forwards. Tokens are
			// actually read and validated by the External or Internal handler it selects.
			var authenticationProvider = services.AddAuthentication(x =>
			{
				x.DefaultAuthenticateScheme = "Bearer";
				x.DefaultChallengeScheme = "Bearer";
			});
			// The External scheme is registered only when an authority is configured.
			if (!string.IsNullOrEmpty(configuration["BranemexMobile:Authority"]))
			{

				authenticationProvider.AddJwtBearer("External", options =>
				{
					// Uses the explicit metadata address if one is set, otherwise the standard
					// discovery path under the authority. For example, an authority value A gives
					// A + "/.well-known/openid-configuration".
					options.MetadataAddress = !string.IsNullOrWhiteSpace(configuration["BranemexMobile:MetadataAddress"]) ? configuration["BranemexMobile:MetadataAddress"] : configuration["BranemexMobile:Authority"] + "/.well-known/openid-configuration";

					options.Authority = configuration["BranemexMobile:Authority"];
					options.Audience = configuration["BranemexMobile:Audience"];
					// With inbound claim mapping off, claim types stay exactly as they are in the
					// token. That is why the name claim type and the check below both use the raw
					// "sub" type.
					options.MapInboundClaims = false;
					options.RequireHttpsMetadata = false;
					options.TokenValidationParameters = new TokenValidationParameters
					{
						NameClaimType = "sub",
						ValidateIssuer = true,
						ValidateAudience = true,
						ValidateLifetime = true,
						ValidateIssuerSigningKey = true,
						RequireSignedTokens = true
					};
					options.Events = new JwtBearerEvents
					{
						OnTokenValidated = async context =>
						{
							// Get the user ID from the "sub" claim
							var userId = context.Principal?.FindFirst("sub")?.Value;
							// A token that validated but has no sub claim, or an empty one, is
							// rejected, so every External principal has a user id.
							if (string.IsNullOrEmpty(userId))
							{
								context.Fail("Unauthorized");
								return;
							}

						}
					};
				});
			}
			// Always registered. SaveToken keeps the raw token in the authentication properties
			// after a successful validation.
			authenticationProvider.AddJwtBearer("Internal", options =>
			{
				options.RequireHttpsMetadata = false;
				options.SaveToken = true;
				options.TokenValidationParameters = jwtConfigurationProvider.GetTokenValidationParameters(); ;
				options.Events = new JwtBearerEvents
				{
					OnMessageReceived = async context =>
					{
						// Only allow query string token on SignalR hubs
						if ((context.Request.Path.StartsWithSegments("/hubs")))
						{
							// WebSocket and server-sent events connections from browsers cannot
							// set an Authorization header, so SignalR clients send the token as
							// access_token in the query string.
							context.Token = context.Request.Query["access_token"];
						}
						// Only allow token in query or body for proxy layer endpoints (needed for externally redirected users)
                        else if (context.Request.Path.StartsWithSegments("/api/layer-proxy/connect-by-id")
                                 || context.Request.Path.StartsWithSegments("/api/layer-proxy/connect-by-credentials"))
                        {
                            // For GET requests, token comes in query string
                            if (context.Request.Method == HttpMethod.Get.Method)
                            {
                                // When the parameter is absent, Token stays null and the handler
                                // falls back to the Authorization header.
                                context.Token = context.Request.Query["token"];
                            }
                            // For POST requests, token comes in body (FormData)
                            else
                            {
                                // Enable buffering to allow reading the body multiple times
                                context.Request.EnableBuffering();

                                // Buffering lets the body be read here and again later by model
                                // binding. leaveOpen keeps the request stream usable after the
                                // reader is disposed, and bufferSize -1 picks the reader's default
                                // size.
                                using var bodyStream = new StreamReader(context.Request.Body, System.Text.Encoding.UTF8,
                                    detectEncodingFromByteOrderMarks: false, bufferSize: -1, leaveOpen: true);
                                var body = await bodyStream.ReadToEndAsync();

                                // Reset the stream position for downstream processing
                                context.Request.Body.Position = 0;

                                // The body is parsed as URL-encoded form text. For example,
                                // token=abc&id=5 sets Token to "abc". Without a token key, the
                                // Authorization header is used instead.
                                var parsedQuery = Microsoft.AspNetCore.WebUtilities.QueryHelpers.ParseQuery(body);
                                if (parsedQuery.ContainsKey("token"))
                                    context.Token = parsedQuery["token"].ToString();
                            }
                        }

						await Task.CompletedTask;
					}
				};
			}).AddPolicyScheme("Bearer", "Combined Auth", options =>
			{
				options.ForwardDefaultSelector = context =>
				{
					// The StringValues header converts implicitly to string: a missing header
					// gives null, and several values are joined with commas.
					string client = context.Request.Headers["X-Client"];
					// For example, "CxMobile-Android" selects External and "web" selects Internal.
					// The ?? false sends a missing header to Internal.
					return client?.Contains("cxmobile", StringComparison.InvariantCultureIgnoreCase) ?? false ? "External" : "Internal";
				};
			});



			// Negotiate is used only where a scheme is requested by name, because both defaults
			// point at Bearer.
			if (configuration.GetValue<bool>("UseActiveDirectoryAuthentication"))
			{
				authenticationProvider.AddNegotiate(); // For Integrated Windows Authentication
			}
			
		}

		private static object lockObject = new();
	}
}
