/*
 * Applies client update changes for synchronization, but only on a node that qualifies: the
 * primary node, or any node when the system is not distributed, and only when the synchronization
 * role is Master. A static flag is true while such a cycle runs and is read by
 * IsHostedServiceWorking; stopping clears it. Both branches wait four minutes before returning,
 * which spaces the cycles apart.
 */
namespace Services.HostedServices;

using System;
using System.Threading.Tasks;
using Common.Enums.EntityEnums;
using Common.Logging;
using DomainServices.Interfaces.HostedService;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Interfaces.Synchronization.Internal.Management;
using DomainServices.Services.HostedService;
using Microsoft.Extensions.DependencyInjection;

public class ClientsRefreshBaseSynchronizationHostedService(IHostedServiceSiteClaimsProvider claimsProvider, ILogger logger, IServiceProvider serviceProvider) : BaseSynchronizationHostedService(claimsProvider, logger, serviceProvider)
{
    /// <summary>
    /// This field is static, so every instance of the class shares one flag.
    /// </summary>
    private static bool clientsRefreshBaseSynchronizationHostedServiceWorkingStatus;

    public override bool IsHostedServiceWorking()
    {
        return clientsRefreshBaseSynchronizationHostedServiceWorkingStatus;
    }

    public override async Task StartSynchronizationHostedServiceAction(IServiceScope scope)
    {
        var synchronizationSettingsService = scope.ServiceProvider.GetRequiredService<ISynchronizationSettingsService>();
        var synchronizationRabbitProvider = scope.ServiceProvider.GetRequiredService<ISynchronizationRabbitProvider>();
        var distributedSynchronizationManager = scope.ServiceProvider.GetRequiredService<IDistributedSynchronizationManager>();
        bool isPrimaryNode = await distributedSynchronizationManager.IsPrimaryNode();

        // Example: on a distributed, non-primary node the check fails and the call only waits. On
        // a non-distributed node only the Master role decides.
        if ((isPrimaryNode || !distributedSynchronizationManager.IsDistributed) && synchronizationSettingsService.GetSynchronizationRole() == SynchronizationRoleEnum.Master)
        {
            clientsRefreshBaseSynchronizationHostedServiceWorkingStatus = true;
            var eventPublisherService =
                scope.ServiceProvider.GetRequiredService<IClientsRefreshService>();
            try
            {
                // Changes are applied only when the Rabbit connection reports ready. Otherwise the
                // cycle just waits.
                if (synchronizationRabbitProvider.IsRabbitConnectionReadyToUse()) await eventPublisherService.ApplySynchronizationClientUpdateChanges();
            }
            catch (Exception)
            {
            }
            finally
            {
                // Exceptions from the apply step are discarded. The flag stays true through this
                // four-minute wait, so IsHostedServiceWorking reports true until the delay ends.
                await Task.Delay(TimeSpan.FromMinutes(4));
                clientsRefreshBaseSynchronizationHostedServiceWorkingStatus = false;
            }
        }
        else
        {
            await Task.Delay(TimeSpan.FromMinutes(4));
        }
    }

    public override Task StopSynchronizationHostedServiceAction()
    {
        clientsRefreshBaseSynchronizationHostedServiceWorkingStatus = false;
        return Task.CompletedTask;
    }
}
