/*
 * In a distributed deployment, listens over a SignalR hub for CacheReload notifications from other
 * instances and reloads the matching cache here. StartAsync returns at once if IsDistributedSystem
 * is false or BackendUrl is empty. Otherwise it starts a background task that waits 15 seconds,
 * builds a connection with automatic reconnect, registers the handler and starts the connection.
 * The handler works per site claim in its own scope, ignores messages this instance sent itself,
 * and refreshes either the role configurations or the cache service. StopAsync disposes the
 * connection if one was built.
 */
namespace Services.HostedServices;

using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Logging;
using DomainModel.Security;
using DomainServices.Contracts.InternalCommunication;
using DomainServices.Interfaces.HostedService;
using Interfaces.CommonServices;
using DistributedDeployment;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Security.Roles;

public class DistributedSystemHostedService : IHostedService
{
    private readonly IHostedServiceSiteClaimsProvider hostedClaimsProvider;
    private readonly IServiceProvider serviceProvider;
    private readonly IConfiguration configuration;
    private readonly IDistributedSystemService distributedSystemService;
    private readonly ICacheService cacheService;
    private readonly ILogger logger;
    /// <summary>
    /// This is assigned inside the background task, so it stays null until that task reaches the
    /// builder. StopAsync checks for that.
    /// </summary>
    private HubConnection hubConnection;

    public DistributedSystemHostedService(
        IHostedServiceSiteClaimsProvider claimsProvider,
        IServiceProvider serviceProvider,
        IConfiguration configuration,
        IDistributedSystemService distributedSystemService,
        ICacheService cacheService,
        ILogger logger)
    {
        hostedClaimsProvider = claimsProvider;
        this.serviceProvider = serviceProvider;
        this.configuration = configuration;
        this.distributedSystemService = distributedSystemService;
        this.cacheService = cacheService;
        this.logger = logger;
    }

    public async Task StartAsync(CancellationToken cancellationToken)
    {
        var isDistributedSystem = configuration.GetValue("IsDistributedSystem", false);
        if (!isDistributedSystem)
            return;

        var backendUrl = configuration.GetValue("BackendUrl", "");
        if (string.IsNullOrEmpty(backendUrl))
            return;

        // The task is started without being awaited. StartAsync therefore returns before the
        // connection exists, and host startup does not wait for the delay or the connection
        // attempt.
        Task.Factory.StartNew(async () =>
        {
            try
            {
                // If the token is cancelled during this 15 s wait, the delay throws and the catch
                // below handles it.
                await Task.Delay(15000, cancellationToken);

                hubConnection = new HubConnectionBuilder()
                    .WithUrl(backendUrl + "/hubs/internal-notification")
                    .WithAutomaticReconnect()
                    .Build();

                hubConnection.On<CacheReloadEvent>("CacheReload", async message =>
                {
                    // Each claim gets its own scope and an impersonated security context, so
                    // scoped services resolve under that site's identity.
                    var claims = await hostedClaimsProvider.Get();
                    foreach (var claim in claims)
                    {
                        using (var scope = serviceProvider.CreateScope())
                        {
                            var securityContextProvider = scope.ServiceProvider.GetRequiredService<ISecurityContextProvider>();
                            var messageOperationContext = scope.ServiceProvider.GetService<IMessageOperationContext>();
                            using (securityContextProvider.Impersonate(claim, messageOperationContext))
                            {
                                // Comparing against this instance's own id separates its own
                                // broadcasts from those of other instances.
                                var isMessageFromSelf = message.FromInstanceId == distributedSystemService.GetInstanceId();
                                try
                                {
                                    logger.Info($"Distributed Internal Notification for CacheReload received: {message.CacheKey} from {(isMessageFromSelf ? "self" : "other")} {message.FromInstanceId}");
                                    if (isMessageFromSelf)
                                        break;

                                    // Cache keys are matched against interface names. Any other
                                    // key is logged and otherwise ignored.
                                    if (message.CacheKey == nameof(IRoleConfigurationManager))
                                    {
                                        var roleConfigManager = scope.ServiceProvider.GetRequiredService<IRoleConfigurationManager>();
                                        await roleConfigManager.RefreshRoleConfigurations(notifyClients: false);
                                    }
                                    else if (message.CacheKey == nameof(ICacheService))
                                    {
                                        // cacheService comes from the constructor, not from the
                                        // per-claim scope, so the same instance handles the event
                                        // for every claim.
                                        await cacheService.HandleCacheReloadEvent(message);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A failure for one claim is logged, and the loop goes on to
                                    // the next claim.
                                    logger.Error(ex, $"Failed Processing of Distributed Internal Notification for CacheReload {message.CacheKey} from {(isMessageFromSelf ? "self" : "other")} {message.FromInstanceId}");
                                }
                            }
                        }
                    }
                });

                await hubConnection.StartAsync(cancellationToken);
            }
            catch (System.Exception e)
            {
                logger.Error(e, "Error starting distributed system hosted service.");
                // Any failure reruns the whole start sequence, including the configuration checks
                // and a fresh 15 s wait. The returned task is not awaited.
                StartAsync(cancellationToken);
            }
        }, cancellationToken);
    }

    public async Task StopAsync(CancellationToken cancellationToken)
    {
        if (hubConnection != null)
        {
            await hubConnection.DisposeAsync();
        }
    }
}
