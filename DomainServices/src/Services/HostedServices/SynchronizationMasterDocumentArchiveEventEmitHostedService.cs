/*
 * Runs one synchronization step. It marks the service as working, resolves the emit service and
 * the RabbitMQ provider from the given scope, runs the emit only when the connection is ready, and
 * then pauses for two seconds. The flag is reset in finally, so it drops back even if the emit
 * throws.
 */
using System.Threading.Tasks;
using Common.Logging;
using DomainServices.Interfaces.HostedService;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Services.HostedService;
using Microsoft.Extensions.DependencyInjection;

namespace Services.HostedServices;

public class SynchronizationMasterDocumentArchiveEventEmitHostedService(
    IHostedServiceSiteClaimsProvider claimsProvider,
    ILogger logger,
    IServiceProvider serviceProvider)
    : BaseSynchronizationHostedService(claimsProvider, logger, serviceProvider)
{
    /// <summary>
    /// The flag is static, so every instance of this class in the process shares it.
    /// </summary>
    static bool workingStatus;

    public override bool IsHostedServiceWorking() => workingStatus;

    public override async Task StartSynchronizationHostedServiceAction(IServiceScope scope)
    {
        workingStatus = true;
        try
        {
            var emitService =
                scope.ServiceProvider.GetRequiredService<ISynchronizationMasterDocumentArchiveEventEmitService>();
            var synchronizationRabbitProvider =
                scope.ServiceProvider.GetRequiredService<ISynchronizationRabbitProvider>();

            if (synchronizationRabbitProvider.IsRabbitConnectionReadyToUse())
                await emitService.Run();

            // The pause runs whether or not the emit ran.
            await Task.Delay(TimeSpan.FromMilliseconds(2000));
        }
        finally
        {
            workingStatus = false;
        }
    }

    public override Task StopSynchronizationHostedServiceAction()
    {
        workingStatus = false;
        return Task.CompletedTask;
    }
}
