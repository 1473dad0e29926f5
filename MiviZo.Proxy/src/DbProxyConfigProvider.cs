/*
 * Supplies the reverse proxy with its routes, built from a destination address read from site
 * settings in the database, with environment variables as the fallback. The constructor builds the
 * first config. GetConfig rebuilds it lazily while it has no routes, and Reload rebuilds it on
 * demand. Each build ties the new config to a fresh cancellation source. The old source is
 * cancelled only after the swap, so YARP, which watches the old change token, fetches the new
 * config. Both rebuild paths take the same lock, so swaps of the config and the token source never
 * interleave.
 */
using DomainModel.Security;
using DomainServices.Interfaces.HostedService;
using DomainServices.Settings.Core.Interfaces;
using DomainServices.Settings.Shared;
using DomainServices.Settings.Sites;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Primitives;
using Yarp.ReverseProxy.Configuration;

namespace MiviZo.Proxy
{
    internal sealed class DbProxyConfigProvider : IProxyConfigProvider, IProxyReload
    {
        private readonly IServiceScopeFactory scopeFactory;
        private readonly ILogger<DbProxyConfigProvider> logger;

        /// <summary>
        /// Guards the paired replacement of changeTokenSource and config in GetConfig and Reload.
        /// </summary>
        private readonly object lockObject = new ();

        /// <summary>
        /// Volatile so the unlocked empty-routes check in GetConfig sees a config written under the
        /// lock by another thread.
        /// </summary>
        private volatile InMemoryConfig config;
        /// <summary>
        /// Its token is embedded in the current config, and cancelling it is what signals a change
        /// to the proxy.
        /// </summary>
        private CancellationTokenSource changeTokenSource;

        public DbProxyConfigProvider(IServiceScopeFactory scopeFactory,
            ILogger<DbProxyConfigProvider> logger)
        {
            this.scopeFactory = scopeFactory;
            this.logger = logger;

            changeTokenSource = new CancellationTokenSource();
            // If no address is found here, the result is an empty config that GetConfig retries
            // later.
            config = BuildConfig(changeTokenSource);
        }

        public IProxyConfig GetConfig()
        {
            // The outer check keeps the normal path lock-free once routes exist. The inner check
            // stops two concurrent callers from both rebuilding.
            if (config.Routes.Count == 0)
            {
                lock (lockObject)
                {
                    if (config.Routes.Count == 0)
                    {
                        logger.LogInformation(
                            "YARP proxy config currently empty — attempting a lazy rebuild on first request.");

                        var oldCts = changeTokenSource;
                        var newCts = new CancellationTokenSource();
                        changeTokenSource = newCts;

                        // The new config is installed before the old token is cancelled, so
                        // listeners see the replacement. If this build also finds no address,
                        // later calls keep retrying.
                        config = BuildConfig(newCts);
                        oldCts.Cancel();
                        oldCts.Dispose();
                    }
                }
            }

            return config;
        }

        public void Reload()
        {
            lock (lockObject)
            {
                // Same order as GetConfig: create the new source, build the config, then cancel
                // and dispose the old source.
                var oldTokenSource = changeTokenSource;
                var newTokenSource = new CancellationTokenSource();

                changeTokenSource = newTokenSource;
                config = BuildConfig(newTokenSource);

                oldTokenSource.Cancel();
                oldTokenSource.Dispose();
            }
        }

        private InMemoryConfig BuildConfig(CancellationTokenSource cts)
        {
            // This token fires when a later rebuild cancels cts.
            var changeToken = new CancellationChangeToken(cts.Token);

            // Resolve GeoPortal ServerUrl from DB using the first available site
            // from the hosted service site provider.
            string? serverUrl = null;
            try
            {
                // The provider lives as a singleton, so it opens its own scope for the settings
                // services and disposes it when the try block ends.
                using var scope = scopeFactory.CreateScope();
                var siteProvider = scope.ServiceProvider
                    .GetRequiredService<IHostedServiceSiteClaimsProvider>();
                var securityContextProvider = scope.ServiceProvider
                    .GetRequiredService<ISecurityContextProvider>();
                var siteSettingsProvider = scope.ServiceProvider
                    .GetRequiredService<ISiteSettingsProvider>();

                // Get any available site to support this startup-time settings lookup.
                var sites = siteProvider.Get().GetAwaiter().GetResult();
                // A null or empty site list skips the database lookup and leaves serverUrl null.
                var firstSite = sites?.FirstOrDefault();

                if (firstSite is not null)
                {
                    // Impersonate so DataSource can be resolved from the site claims.
                    using (securityContextProvider.Impersonate(firstSite))
                    {
                        var geoPortalSettings = siteSettingsProvider
                            .GetValueAsync<OGCServerSetting>(c => c.GeoPortalSettings)
                            .GetAwaiter().GetResult();

                        serverUrl = geoPortalSettings?.ServerUrl;
                    }

                    if (!string.IsNullOrWhiteSpace(serverUrl))
                    {
                        logger.LogInformation(
                            "DbProxyConfigProvider: DB ServerUrl='{ServerUrl}'.",
                            serverUrl);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in the lookup is logged and swallowed, so the environment fallback
                // still runs.
                logger.LogWarning(ex, "Could not load GeoPortal settings from DB.");
            }

            // Fallback: use the environment variables.
            if (string.IsNullOrWhiteSpace(serverUrl))
            {
                // GeoServerProxy__Destination takes precedence. Because ?? only skips null, an
                // empty first variable is still chosen over the second one and then rejected by
                // the check below.
                var envUrl =
                    Environment.GetEnvironmentVariable("GeoServerProxy__Destination")
                    ?? Environment.GetEnvironmentVariable("GeoPORTAL__GoServerUrl");

                if (!string.IsNullOrWhiteSpace(envUrl))
                {
                    serverUrl = envUrl;
                    logger.LogInformation(
                        "YARP proxy using environment variable: '{Url}'.", serverUrl);
                }
            }

            // Build YARP routes from destination.
            var (geoRoute, geoCluster) = ProxyModule.Build(serverUrl);

            // Build returns both nulls together for a blank address. The empty config still
            // carries the change token, so a later Reload can replace it.
            if (geoRoute is null || geoCluster is null)
            {
                logger.LogWarning(
                    "GeoServer URL not configured. /geoserver YARP route is DISABLED.");

                return new InMemoryConfig(
                    Array.Empty<RouteConfig>(),
                    Array.Empty<ClusterConfig>(),
                    changeToken);
            }

            // GeoCluster always creates the "geo" destination, so this index holds and logs the
            // normalised address.
            logger.LogInformation(
                "YARP /geoserver route active. Destination: '{Destination}'.",
                geoCluster.Destinations!["geo"].Address);

            return new InMemoryConfig(
                new[] { geoRoute },
                new[] { geoCluster },
                changeToken);
        }
    }
}
